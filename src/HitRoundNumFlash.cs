/*
 * Blinks the ring graphic for the score a hit landed on. SetRoundNumFlash, exposed through a
 * singleton set in Start, picks the small-ring or big-ring array from the round and the hit
 * object's scale. It hides every ring in that array, then toggles the chosen ring's renderer every
 * 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class HitRoundNumFlash : MonoBehaviour 
{
    public GameObject[] human_small_rounds;
    public GameObject[] human_big_rounds;
    private static HitRoundNumFlash _instance;
    public static HitRoundNumFlash Instance
    {
        get
        {
            return _instance;
        }
    }

	// Use this for initialization
	void Start () 
    {
        _instance = this;
	}

    public void SetRoundNumFlash(GameObject _hitObj, int _round)
    {
        int idx = 0;
        if (isSmallObj(_hitObj, _round))
        {
            idx = GetSmallFlashObjIdx(_round);
            StartCoroutine(SetRoundActive(human_small_rounds, idx));
        }
        else
        {
            // Big rings are indexed by round minus one, so round 5 uses element 4; rounds outside
            // the array are ignored.
            idx = _round - 1;
            if (idx < 0 || idx >= human_big_rounds.Length) //隐含了无小圈的情况
            {
                return;
            }
            StartCoroutine(SetRoundActive(human_big_rounds, idx));
        }
    }
	// Update is called once per frame
	void Update () {
	
	}

    private bool isSmallObj(GameObject _hitObj, int _round)
    {
        if (human_small_rounds.Length < 2) //无小圈则均不为小圈
        {
            return false;
        }

        // The scale is truncated to int, so an x scale of 14.7 counts as 14.
        if (_round == 12 || (_round == 1 && (int)_hitObj.transform.localScale.x == 14
			|| _round == 3 && (int)_hitObj.transform.localScale.x == 10)) 
			//12环的Object为小环 
        {
            return true;
        }
        return false;
    }

    private int GetSmallFlashObjIdx(int _round)
    {
        if (_round == 1)
        {
            return 2;
        }
        if (_round == 3)
        {
            return 1;
        }
        return 0;
    }

    private IEnumerator SetRoundActive(GameObject[] all_objs, int _idx)
    {
        for (int i = 0; i < all_objs.Length; i++)
        {
            all_objs[i].renderer.enabled = false;
        }
        all_objs[_idx].renderer.enabled = true;

        // The ring is on at the start, then set on, off, on, off, on, off at 0.2 s steps. The last
        // step, i = 5, is odd, so the ring ends hidden after 1.2 s.
        for (int i = 0; i < 6; i++)
        {
            yield return new WaitForSeconds(0.2f);
            bool _isActive = (i % 2 == 0);
            all_objs[_idx].renderer.enabled = _isActive;
        }
    }
}
