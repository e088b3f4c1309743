/*
 * The daily-bonus panel of the menu: shows the day of the login streak and its reward from
 * Var.dailyReward (the last reward from day 7 on), tells whether a bonus is due today, and
 * collects it once: the coins are added, the day is saved and the panel closes itself. Shown
 * with a negative day, it shows the day already collected.
 */
using UnityEngine;

public class DailyBonusManager : MonoBehaviour, OnButtonClickListener
{
    public UILabel textDay;
    public UILabel textReward;
    public GameObject buttonCollect;
    public GameObject buttonClose;
    public GameObject collected;

    const int BUTTON_COLLECT = 0;
    const int BUTTON_CLOSE = 1;

    int day = -1;

    void Awake()
    {
        GameHelper.InitButtonClickListener(buttonCollect, BUTTON_COLLECT, this);
        GameHelper.InitButtonClickListener(buttonClose, BUTTON_CLOSE, this);
    }

    public void Init(int day)
    {
        this.day = day;
        bool due = day >= 0;
        int shown = due ? day : GameVar.GetBonusCountAlreadyGot();
        if (shown < 0)
        {
            shown = 0;
        }
        int reward = Var.dailyReward[Mathf.Min(shown, Var.dailyReward.Length - 1)];
        textDay.text = "Day " + (shown + 1);
        textReward.text = "" + reward;
        buttonCollect.SetActiveRecursively(due);
        collected.SetActiveRecursively(!due);
    }

    /* The streak day of today's bonus, or -1 when it was collected (or the time is unknown). */
    public int DailyBonusDaysCurrent()
    {
        return GameVar.GetBonusCount();
    }

    public void OnButtonClick(int buttonId)
    {
        if (buttonId == BUTTON_COLLECT && day >= 0 && GameVar.GetBonusCount() == day)
        {
            GameVar.SetBonusCountGet();
            GameVar.SaveCoins(Var.dailyReward[Mathf.Min(day, Var.dailyReward.Length - 1)]);
            day = -1;
        }
        GameHelper.DismissDialog(gameObject);
    }
}
