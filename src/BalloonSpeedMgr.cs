/*
 * Once at Start, gives each listed object that has a PathLogic a random speed between spdMin and
 * spdMax; objects without one are skipped.
 */
using UnityEngine;

public class BalloonSpeedMgr : MonoBehaviour 
{
    public GameObject[] all_obj;
    public float spdMin = 0.1f;
    public float spdMax = 0.3f;

	// Use this for initialization
	void Start () 
    {
        for (int i = 0; i < all_obj.Length; i++)
        {
            PathLogic _path = all_obj[i].GetComponent<PathLogic>();
            if (_path != null)
            {
                _path.speed = Random.Range(spdMin, spdMax);
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
