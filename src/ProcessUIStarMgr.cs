/*
 * Animates a star progress bar in three stages and pops a star as each stage fills. SetStar cycles
 * curStar through 1 to 3 and starts a stage. Update then lerps the bar from its current fill to
 * 0.3, 0.6 or 1; on arrival it plays the matching star's scale tween and sets the state to -1,
 * which stops the update.
 */
using UnityEngine;
using System.Collections;

public class ProcessUIStarMgr : MonoBehaviour 
{
    public UISprite star_progress;
    public GameObject[] starObj;
    private TweenScale[] tweenScaleStar;
    private float curTime;
    private int curState;
    private int curStar;
    private float curFillAmt;
    private static ProcessUIStarMgr _instance;
    public static ProcessUIStarMgr Instance
    {
        get
        {
            return _instance;
        }
    }

	// Use this for initialization
	void Start () 
    {
        int _len = starObj.Length;
        tweenScaleStar = new TweenScale[_len];
        _instance = this;
        curState = 0;
        curFillAmt = 0;
        star_progress.fillAmount = curFillAmt;
        for (int i = 0; i < _len; i++)
        {
            tweenScaleStar[i] = starObj[i].GetComponent<TweenScale>();
            tweenScaleStar[i].enabled = false;
        }
	}

    private IEnumerator PlayTween()
    {
        // The coroutine reads curState before SetState(-1) runs, so the index still matches the
        // finished stage; stage 2 plays star index 1.
        int _idx = curState - 1;
        if (_idx < 0 || _idx > tweenScaleStar.Length - 1)
        {
            yield break;
        }
        tweenScaleStar[_idx].enabled = true;
        tweenScaleStar[_idx].ResetToBeginning();
        tweenScaleStar[_idx].PlayForward();
        yield return new WaitForSeconds(0.4f);
        // The scale is forced back to 1 after 0.4 s, so the star ends at its normal size.
        tweenScaleStar[_idx].gameObject.transform.localScale = Vector3.one;
        tweenScaleStar[_idx].enabled = false;
    }
	// Update is called once per frame
	void Update () 
    {
        ShowStar();
	}

    public void SetStar()
    {
            curStar++;
            if (curStar > 3)
            {
                curStar = 1;
            }
            SetState(curStar);
    }

    private void SetState(int _state)
    {
        curState = _state;
        curFillAmt = star_progress.fillAmount;
        curTime = 0;
    }

    public void Reset()
    {
        curStar = 0;
        star_progress.fillAmount = 0;
        curFillAmt = 0;
        for (int i = 0; i < 3; i++)
        {
            tweenScaleStar[i].gameObject.transform.localScale = Vector3.one;
            tweenScaleStar[i].enabled = false;
        }
    }

    private void ProcessStarBar(float _progress)
    {
        curTime += Time.deltaTime;
        // curTime is the lerp parameter, so each stage takes about one second. Halfway through
        // stage 2, starting from 0.3, the fill is 0.45.
        star_progress.fillAmount = Mathf.Lerp(curFillAmt, _progress, curTime);
        if (star_progress.fillAmount == _progress)
        {
            StartCoroutine(PlayTween());
            SetState(-1);
        }
    }

    public void ShowStar()
    {
        if (curState == 1)
        {
            ProcessStarBar(0.3f);
        }
        else if (curState == 2)
        {
            ProcessStarBar(0.6f);
        }
        else if (curState == 3)
        {
            ProcessStarBar(1f);
        }
    }


}
