/*
 * The online-versus panel of the level screen: the five stages (contest types 1 to 5), each with
 * its entry fee, reward and whether the bull's-eye sight is allowed. Choosing a stage the player
 * can pay for opens the matching screen and asks ItemManager for a match (the purchase panel
 * opens otherwise); back cancels the matching, or leaves the panel for the menu. A match result
 * goes on to the matching screen.
 */
using UnityEngine;
using zenradex;

public class VsOnlineStageManager : MonoBehaviour, OnButtonClickListener
{
    public GameObject[] stages = new GameObject[5];
    public MatchingScene matching;

    void Awake()
    {
        for (int i = 0; i < stages.Length; i++)
        {
            GameHelper.InitButtonClickListener(stages[i], i + 1, this);
        }
    }

    /* The stage choice, with the stage at index marked. */
    public void Show(int index)
    {
        GameVar.InitPvpTimes();
        gameObject.SetActive(true);
        matching.gameObject.SetActiveRecursively(false);
        for (int i = 0; i < stages.Length; i++)
        {
            CCMap map = ItemManager.Instance().GetMap(i + 1);
            stages[i].SetActiveRecursively(true);
            stages[i].transform.Find("fee").GetComponent<UILabel>().text = "" + map.EntryFee;
            stages[i].transform.Find("reward").GetComponent<UILabel>().text = "" + map.Reward;
            stages[i].transform.Find("bulleye").gameObject.SetActive(map.BulleyeEnabled);
            stages[i].transform.Find("selected").gameObject.SetActive(i == index);
        }
    }

    public void OnButtonClick(int buttonId)
    {
        if (buttonId == Var.BUTTON_ID_BACK)
        {
            if (matching.gameObject.activeSelf)
            {
                ItemManager.Instance().ReleaseOpponentData();
                LevelScene.Instance().EnableTopButtons(true, true);
                Show(GameVar.contestType - 1);
            }
            else
            {
                Application.LoadLevel(1);
            }
        }
        else if (buttonId >= 1 && buttonId <= stages.Length && !matching.gameObject.activeSelf)
        {
            SelectStage(buttonId);
        }
    }

    void SelectStage(int contestType)
    {
        if (GameVar.GetUserCoins() < ItemManager.Instance().GetMap(contestType).EntryFee)
        {
            LevelScene.Instance().ShowPurchasePanel(true);
            return;
        }
        GameVar.contestType = contestType;
        GameVar.SetVsOnlineSceneIndex(contestType - 1);
        GameVar.SetMatchResponse(null);
        LevelScene.Instance().EnableTopButtons(true, false);
        for (int i = 0; i < stages.Length; i++)
        {
            stages[i].SetActiveRecursively(false);
        }
        matching.gameObject.SetActiveRecursively(true);
        ItemManager.Instance().EnterMatch();
    }

    public void OnMatchResultRecieved()
    {
        if (matching.gameObject.activeSelf)
        {
            matching.ShowResult();
        }
    }
}
