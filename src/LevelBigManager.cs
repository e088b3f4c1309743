/*
 * The stage list of the level screen. Each time it is enabled it works out, for each of the
 * Var.MAX_LEVEL_BIG_COUNT pre-placed stages, its lock state and star total into a LevelBigData
 * and shows it: a stage is open when it is the first, when it was unlocked with coins, or when
 * the stage before it has won Var.LEVEL_PASS_STAR_COUNT stars. A tap on a stage goes to
 * LevelScene.SelectLevelBig, which opens it or offers the coin unlock. Until the Christmas notice
 * has been seen it asks LevelScene for it; scroll_to_end moves the list to the Christmas stage.
 */
using UnityEngine;

public class LevelBigManager : MonoBehaviour, OnItemClickerListener
{
    public bool scroll_to_end;

    public LevelScene levelScene;
    public GameObject[] stages;

    private LevelBigData[] datas;

    void OnEnable()
    {
        ReInit();
        if (!GameVar.IsNoticeChritstmasShow())
        {
            levelScene.WarnChristmasLevel();
        }
    }

    public void ReInit()
    {
        datas = new LevelBigData[Var.MAX_LEVEL_BIG_COUNT];
        for (int i = 0; i < datas.Length; i++)
        {
            LevelBigData data = new LevelBigData();
            data.levelIndex = i + 1;
            data.starCount = GameVar.GetLevelSmallStartCountTotal(i);
            data.locked = i > 0 && !GameVar.GetLevelBigLockStatus(i) && !GameHelper.UNLOCKALL
                && GameVar.GetLevelSmallStartCountTotal(i - 1) < Var.LEVEL_PASS_STAR_COUNT[i];
            datas[i] = data;
            if (i < stages.Length)
            {
                AddItem(data, stages[i]);
            }
        }
    }

    /* A stage shows its name and star total, or the lock with the stars the stage before needs. */
    private void AddItem(LevelBigData data, GameObject go)
    {
        int index = data.levelIndex - 1;
        ItemClicker ic = go.GetComponent<ItemClicker>();
        ic.itemClickListener = this;
        ic.scrollViewId = 0;
        ic.id = index;

        Transform tf = go.transform;
        tf.Find("name").GetComponent<UILabel>().text = Var.sceneNames[index];
        tf.Find("lock").gameObject.SetActive(data.locked);
        UILabel stars = tf.Find("stars").GetComponent<UILabel>();
        if (data.locked)
        {
            stars.text = "Need " + Var.LEVEL_PASS_STAR_COUNT[index];
        }
        else
        {
            stars.text = data.starCount + "/" + (Var.MAX_LEVEL_SMALL_COUNT * 3);
        }
    }

    public void OnItemClick(int scrollViewId, int itemId)
    {
        levelScene.SelectLevelBig(itemId + 1, datas[itemId]);
    }

    void Update()
    {
        if (scroll_to_end)
        {
            scroll_to_end = false;
            if (Var.SCENE_CHRISTMAS_INDEX < stages.Length)
            {
                Vector3 p = stages[Var.SCENE_CHRISTMAS_INDEX].transform.localPosition;
                transform.localPosition = new Vector3(-p.x, transform.localPosition.y, transform.localPosition.z);
            }
        }
    }
}
