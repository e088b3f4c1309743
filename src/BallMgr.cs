/*
 * Keeps one falling ball in play by cloning a template object. Start records the template's local
 * position, rotation and scale, then spawns a clone. Update destroys the clone once it drops below
 * local y -3, and a coroutine spawns the next one half a second later.
 */
using UnityEngine;
using System.Collections;

public class BallMgr : MonoBehaviour 
{
    public GameObject ballObj;
    private Vector3 initPos;
    private Vector3 initAngles;
    private Vector3 initScale;
    private GameObject curBallObj;

	// Use this for initialization
	void Start () 
    {
	    initPos = ballObj.transform.localPosition;
        initAngles = ballObj.transform.localEulerAngles;
        initScale = ballObj.transform.localScale;

        GenNextBall();
	}

    private void GenNextBall()
    {
        curBallObj = Instantiate(ballObj) as GameObject;
        curBallObj.name = ballObj.name;
        curBallObj.transform.parent = ballObj.transform.parent;
        curBallObj.SetActive(true);
        curBallObj.rigidbody.useGravity = true;
        curBallObj.transform.localPosition = initPos;
        curBallObj.transform.localEulerAngles = initAngles;
        curBallObj.transform.localScale = initScale;

        // Only the clone falls; the template stays in place as the source for later clones.
        ballObj.rigidbody.useGravity = false;
    }
	
    // Update is called once per frame
	void Update () 
    {
        if (curBallObj != null)
        {
            if (curBallObj.transform.localPosition.y < -3.0f)
            {
                DestroyImmediate(curBallObj);
                // Nulling the field stops Update from scheduling more spawns until the coroutine
                // creates the next clone.
                curBallObj = null;
                StartCoroutine(waitForNextBall());
            }
        }
	}

    private IEnumerator waitForNextBall()
    {
        yield return new WaitForSeconds(0.5f);
        GenNextBall();
    }
}
