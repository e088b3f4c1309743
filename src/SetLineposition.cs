/*
 * Holds a public array of seven Vector3 positions that can be edited in the Inspector. All entries
 * share the same x and z, and only the second entry has a different y.
 */
using UnityEngine;

public class SetLineposition : MonoBehaviour {
	public Vector3[] pos = new Vector3[]{new Vector3(0.001715f, 0.6817945f, 0.001484998f),
		                                 new Vector3(0.001715f, 0.8f     , 0.001484998f),
		                                 new Vector3(0.001715f, 0.6817945f, 0.001484998f),
		                                 new Vector3(0.001715f, 0.6817945f, 0.001484998f),
		                                 new Vector3(0.001715f, 0.6817945f, 0.001484998f),
		                                 new Vector3(0.001715f, 0.6817945f, 0.001484998f),
		                                 new Vector3(0.001715f, 0.6817945f, 0.001484998f)};

	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setposition(int indexarrow){
				
		}
}
