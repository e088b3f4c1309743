using UnityEngine;

public class GunInfoMgr : MonoBehaviour {
	public Vector3 gunCameraPosAdjust;
	public GameObject totalGun;
	public GameObject animalGun;
	public GameObject miaozhunxin;
	public Vector3 gunEuler;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
