/*
 * Orders the level's targets by distance and advances the aim target as each one is hit.
 * InitMultiTargets reactivates all targets and sorts them by world z into list_curObj. It then
 * aims the player at the first, caches each TargetCore child by sorted slot and, in PVP, moves the
 * first target to a distance based on level. DisableShootTarget matches a hit core to its slot,
 * aims at the next target and hides the hit one unless noHideTarget is set. specialParent makes
 * showing and hiding act on each target's parent.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiTargetMgr : MonoBehaviour 
{
    public GameObject[] all_targets;
    private GameObject[] targets_child;
    private int curIdx;
    private List<GameObject> list_curObj = new List<GameObject>();
	public bool specialParent;
    public bool noHideTarget;
    public bool isPVP;
    private Transform centerPoint;
    Transform jiaochengAimCenter;
    private Transform pvp_human_target;
    private Transform pvp_circle_target;
    private static MultiTargetMgr _instance;
    public static MultiTargetMgr Instance
    {
        get { return _instance; }
    }
	// Use this for initialization
	void Start () {
        _instance = this;
	}

    public void InitMultiTargets()
    {
        int _len = all_targets.Length;
        // targets_child must be allocated before ResetAllTarget, whose loop length comes from it;
        // its slots are filled only after sorting.
        targets_child = new GameObject[_len];
        curIdx = 0;
        ResetAllTarget();
        SortAllTargets();
        SetCurTarget(list_curObj[curIdx]);

        for (int i = 0; i < _len; i++)
        {
            // centerPoint and jiaochengAimCenter are overwritten on each pass, so afterwards they
            // belong to the last target in sorted order. Every tutorial aim marker is hidden here.
            centerPoint = list_curObj[i].transform.FindChild("tutorialCenter");
            targets_child[i] = list_curObj[i].transform.FindChild("TargetCore").gameObject;
            jiaochengAimCenter = list_curObj[i].transform.FindChild("miaozhunjiaocheng");
            if (jiaochengAimCenter != null)
            {
                jiaochengAimCenter.gameObject.SetActive(false);
            }
        }

        InitPvpTarget();
    }

    private void InitPvpTarget()
    {
        if (isPVP)
        {
            // The distance depends on player level: below 5 gives z 10, 5 to 14 gives 20, and 15
            // or more gives 30.
            int _dis = 10;
            int _level = ItemManager.Instance().GetPlayer(Var.ID_SELF).level;
            if (_level >= 15)
            {
                _dis = 30;
            }
            else if (_level >= 5)
            {
                _dis = 20;
            }
            Vector3 _pos = list_curObj[0].transform.localPosition;
            list_curObj[0].transform.localPosition = new Vector3(_pos.x, _pos.y, _dis);
        }
    }

    public void SetAimCenterJiaoChengActive(bool _active)
    {
        if (jiaochengAimCenter != null)
        {
            jiaochengAimCenter.gameObject.SetActive(_active);
        }
    }

    public Transform GetAimCenterJiaoCheng()
    {
        return jiaochengAimCenter;
    }

    public Transform GetCenterPoint() {
        return centerPoint;
    }

    private void SetCurTarget(GameObject _obj)
    {
        PlayerAiming.Instance().curTargetTransform = _obj.transform;
        PlayerAiming.Instance().curTargetTransform.position = _obj.transform.position;
    }

    public void SetCurShootTarget()
    {
    }

    private void SortAllTargets()
    {
        List<float> disList = new List<float>();
        list_curObj.Clear();
        if (all_targets.Length == 1)
        {
            for (int i = 0; i < all_targets.Length; i++)
            {
                list_curObj.Add(all_targets[i]);
            }
            return;
        }


        for (int i = 0; i < all_targets.Length; i++)
        {
            disList.Add(all_targets[i].transform.position.z);
        }

        // A bubble sort puts the z values in ascending order, smallest first.
        for (int i = 0, n = disList.Count; i < n; i++)
        {
            for (int j = 0; j < n - i - 1; j++)
            {
                if (disList[j] > disList[j + 1])
                {
                    float temp = disList[j];
                    disList[j] = disList[j + 1];
                    disList[j + 1] = temp;
                }
            }
        }

        for (int i = 0; i < disList.Count; i++)
        {
            for (int j = 0; j < all_targets.Length; j++)
            {
                // Each sorted z is matched back to its targets not yet listed, so equal z values
                // keep one slot each.
                if (all_targets[j].transform.position.z == disList[i] && !list_curObj.Contains(all_targets[j]))
                {
                    list_curObj.Add(all_targets[j]);
                }
            }
        }
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void DisableShootTarget(GameObject _shootObj)
    {
        for (int i = 0; i < targets_child.Length; i++)
        {
            if (targets_child[i].Equals(_shootObj))
            {
                // The last slot never advances curIdx and is never hidden, so the final target
                // stays active and aimed at.
                if (i < targets_child.Length - 1)
                {
                    curIdx++;
                    if (curIdx <= list_curObj.Count - 1 && curIdx >= 0)
                    {
                        SetCurTarget(list_curObj[curIdx]);
                    }

                    if (!noHideTarget)
                    {
						if(specialParent)
						{
							list_curObj[i].transform.parent.gameObject.SetActive(false);
						}else
						{
                        list_curObj[i].SetActive(false);
						}
                    }
                }
            }
        }
    }

    public void ResetAllTarget()
    {
        for (int i = 0; i < targets_child.Length; i++)
        {
			if(specialParent)
			{
				all_targets[i].transform.parent.gameObject.SetActive(true);	
			}else
			{
            all_targets[i].SetActive(true);
			}
        }
    }
}
