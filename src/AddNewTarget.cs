/*
 * Sets up the targets of a round: every target on the sibling MultiTargetMgr is shown again
 * (a hit one was hidden), and once that manager runs it is ordered afresh so the aim goes
 * back to the first target.
 */
using UnityEngine;

public class AddNewTarget : MonoBehaviour
{
    private static AddNewTarget _instance;

    public static AddNewTarget Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (AddNewTarget)FindObjectOfType(typeof(AddNewTarget));
            }
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    public void InitRoundTargets()
    {
        MultiTargetMgr targets = GetComponent<MultiTargetMgr>();
        foreach (GameObject target in targets.all_targets)
        {
            if (targets.specialParent)
            {
                target.transform.parent.gameObject.SetActive(true);
            }
            target.SetActive(true);
        }
        if (MultiTargetMgr.Instance == targets)
        {
            targets.InitMultiTargets();
        }
    }
}
