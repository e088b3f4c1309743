/*
 * The achievements dialog of the level screen and the menu. Each time it is shown it lists the
 * tasks of LevelLoader.taskList, one row each from itemPrefab under grid: what to do, the progress
 * (counted from the sources LevelScene.CheckAchievementsFinished reads) with a bar, the award,
 * and a collect button once the task is reached. Collecting adds the award's coins and marks it
 * collected in ItemManager, so it is paid once. Close hides the dialog and, when it was opened
 * from the level screen's shop, brings the shop back.
 */
using UnityEngine;

public class DialogAchievements : MonoBehaviour, OnButtonClickListener
{
    public LevelScene levelScene;
    public UIButton buttonClose;
    public Transform grid;
    public GameObject itemPrefab;
    /// <summary>
    /// Coins for a task of each tier; the last digit of a task id (1 to 3) is its tier.
    /// </summary>
    public int[] awardCoins = new int[] { 100, 300, 1000 };

    private GameObject[] rows = new GameObject[0];

    void Awake()
    {
        GameHelper.InitButtonClickListener(buttonClose, -1, this);
    }

    void OnEnable()
    {
        ItemTask[] list = LevelLoader.taskList;
        if (list == null)
        {
            return;
        }
        if (rows.Length != list.Length)
        {
            rows = new GameObject[list.Length];
            for (int i = 0; i < list.Length; i++)
            {
                GameObject row = Instantiate(itemPrefab) as GameObject;
                row.name = "task" + i;
                row.transform.parent = grid;
                row.transform.localScale = Vector3.one;
                row.transform.localPosition = new Vector3(0, -100 * i, 0);
                rows[i] = row;
                GameHelper.InitButtonClickListener(row.transform.Find("btCollect").gameObject, i, this);
            }
        }
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i] != null)
            {
                ShowTask(list[i], rows[i]);
            }
        }
    }

    private void ShowTask(ItemTask task, GameObject row)
    {
        Transform tf = row.transform;
        int count = Mathf.Min(GetProgress(task), task.count);
        tf.Find("name").GetComponent<UILabel>().text = GetText(task);
        tf.Find("progress").GetComponent<UILabel>().text = Mathf.Max(count, 0) + "/" + task.count;
        tf.Find("bar").GetComponent<UISprite>().fillAmount = task.count > 0 ? (float)count / task.count : 1f;
        tf.Find("award").GetComponent<UILabel>().text = "+" + GetAward(task);

        GameObject button = tf.Find("btCollect").gameObject;
        bool collected = ItemManager.Instance().IsTaskAwardCollected(task.id);
        button.SetActive(collected || count >= task.count);
        button.GetComponent<UIButton>().isEnabled = !collected;
        button.transform.Find("label").GetComponent<UILabel>().text = collected ? "COLLECTED" : "COLLECT";
    }

    /* The count a task has reached; -1 for a category nothing counts. */
    private int GetProgress(ItemTask task)
    {
        ItemManager im = ItemManager.Instance();
        if (task.id_big == Var.ACHIEVEMENT_TYPE_LOGIN_DAYS)
        {
            return GameVar.GetMaxLoginDays();
        }
        else if (task.id_big == Var.ACHIEVEMENT_TYPE_LEVEL)
        {
            return im.GetLevel(Var.ID_SELF);
        }
        else if (task.id_big == Var.ACHIEVEMENT_TYPE_WINS)
        {
            return im.GetPlayer(Var.ID_SELF).wins;
        }
        else if (task.id_big == Var.ACHIEVEMENT_TYPE_WINS_STREAK)
        {
            return im.GetPlayer(Var.ID_SELF).max_win_streak;
        }
        else if (task.id_big >= Var.ACHIEVEMENT_TYPE_SCENE_0 && task.id_big <= Var.ACHIEVEMENT_TYPE_SCENE_4)
        {
            return GameVar.GetScenePlayCount(task.id_big - Var.ACHIEVEMENT_TYPE_SCENE_0);
        }
        else if (task.id_big >= Var.ACHIEVEMENT_TYPE_RING8 && task.id_big <= Var.ACHIEVEMENT_TYPE_RING11)
        {
            return GameVar.GetRingCount(task.id_big - Var.ACHIEVEMENT_TYPE_RING8 + 8);
        }
        return -1;
    }

    private string GetText(ItemTask task)
    {
        if (task.id_big == Var.ACHIEVEMENT_TYPE_LOGIN_DAYS)
        {
            return "Log in on " + task.count + " days";
        }
        else if (task.id_big == Var.ACHIEVEMENT_TYPE_LEVEL)
        {
            return "Reach level " + task.count;
        }
        else if (task.id_big == Var.ACHIEVEMENT_TYPE_WINS)
        {
            return "Win " + task.count + " matches";
        }
        else if (task.id_big == Var.ACHIEVEMENT_TYPE_WINS_STREAK)
        {
            return "Win " + task.count + " matches in a row";
        }
        else if (task.id_big >= Var.ACHIEVEMENT_TYPE_SCENE_0 && task.id_big <= Var.ACHIEVEMENT_TYPE_SCENE_4)
        {
            return "Play " + Var.sceneNames[task.id_big - Var.ACHIEVEMENT_TYPE_SCENE_0] + " " + task.count + " times";
        }
        else if (task.id_big >= Var.ACHIEVEMENT_TYPE_RING8 && task.id_big <= Var.ACHIEVEMENT_TYPE_RING11)
        {
            return "Hit ring " + (task.id_big - Var.ACHIEVEMENT_TYPE_RING8 + 8) + " " + task.count + " times";
        }
        return "";
    }

    private int GetAward(ItemTask task)
    {
        int tier = Mathf.Clamp(task.id % 10, 1, awardCoins.Length) - 1;
        return awardCoins[tier];
    }

    public void OnButtonClick(int buttonId)
    {
        if (buttonId == -1)
        {
            if (levelScene != null && levelScene.GetIsGunShow())
            {
                levelScene.SetIsGunShow(false);
                levelScene.panelShop.SetActive(true);
            }
            GameHelper.DismissDialog(gameObject);
            return;
        }
        ItemTask task = LevelLoader.taskList[buttonId];
        if (!ItemManager.Instance().IsTaskAwardCollected(task.id) && GetProgress(task) >= task.count)
        {
            ItemManager.Instance().CollectTaskAward(task.id);
            GameVar.SaveCoins(GetAward(task));
            ShowTask(task, rows[buttonId]);
        }
    }
}
