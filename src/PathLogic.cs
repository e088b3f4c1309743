/*
 * Moves targetObj in local space through a loop of path points at speed units per second. Update
 * steps it toward the current point and advances the index once it is within 0.1. After the last
 * point the index returns to 1, so element 0 is never a destination.
 */
using UnityEngine;

public class PathLogic : MonoBehaviour {
    private const float MOVE_TIME_OFFSET = 2f;
    public GameObject[] all_path_points;
    public GameObject targetObj;
    private Vector3 initPos;
    private float startTime;
    private float endTime;
    private int curIdx;
    private float curTime;
    public float speed = 1f;
    private float moveTime = 1f;

	// Use this for initialization
	void Start () 
    {
        curIdx = 1;
        initPos = targetObj.transform.localPosition;
        SetNextStartTime();
	}
	
	// Update is called once per frame
	void Update () {
        ProcessLogic();
	}

    private void SetNextStartTime()
    {
        curTime = 0;
        startTime = Time.time;
        endTime = startTime + MOVE_TIME_OFFSET;
        initPos = targetObj.transform.localPosition;
    }

    private bool MoveToTarget(Transform target)
    {
        // MoveTowards never overshoots, so a speed of 0, as BalloonMgr sets, holds the object
        // still.
        targetObj.transform.localPosition = Vector3.MoveTowards(targetObj.transform.localPosition,target.localPosition, Time.deltaTime * speed);
        if (Vector3.Distance(targetObj.transform.localPosition, target.localPosition) < 0.1f)
        {
            return true;
        }
        return false;
    }
    

    private void ProcessLogic()
    {
        if (MoveToTarget(all_path_points[curIdx].transform))
        {
            curIdx++;
            if (curIdx >= all_path_points.Length)
            {
                curIdx = 1;
            }
            SetNextStartTime();
        }
    }

}
