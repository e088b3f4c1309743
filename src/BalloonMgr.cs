/*
 * Starts the balloon paths one after another. Init stops every PathLogic by setting its speed to
 * zero, then a coroutine sets each path's speed to 1 in array order, three seconds apart.
 */
using UnityEngine;
using System.Collections;

public class BalloonMgr : MonoBehaviour 
{
	// Use this for initialization
    public PathLogic[] all_balloon_path;
    int curIdx;
	void Start () 
    {
        Init();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void Init()
    {
        for(int i=0;i<all_balloon_path.Length;i++)
        {
            all_balloon_path[i].speed = 0;
        }
        StartCoroutine(MoveBalloon());
    }

    private IEnumerator MoveBalloon()
    {
        for(int i=0;i<all_balloon_path.Length;i++)
        {
            all_balloon_path[i].speed = 1f;
            yield return new WaitForSeconds(3.0f);
        }
    }
}
