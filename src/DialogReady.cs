/*
 * Runs a ready dialog with start, gift and close buttons, used either in game or from level
 * selection depending on pageIngame. Awake wires the buttons to ids 0 to 2. The gift picks a
 * random trial arrow, shows it with its stability value and a pointing finger, and may show an ad
 * shortly after. The statics Try_ArrowId and useingame carry that choice to other code.
 */
using UnityEngine;
using System.Collections;

public class DialogReady : MonoBehaviour, OnButtonClickListener
{
    public LevelScene levelScene;
	public GameController gamecontrol;
    public ArrowTypeChanger ReadyArrow;
    public GameObject paticle;
    public UIButton Start;
    public UIButton Close;
    public UIButton Gift;
    public GameObject ads;
	public GameObject finger;
	public GameObject property;
	public UILabel property_text;
	public bool pageIngame;
    public static int Try_ArrowId = 0;
    private int LevelIndex;
	private bool tutorial;
	private bool pageInSelectLevel = false;
    public static bool useingame;
    public GameObject pos1;
    public GameObject pos2;
	

    private void Awake()
    {
        GameHelper.InitButtonClickListener(Start, 0, this);
        GameHelper.InitButtonClickListener(Gift, 1, this);
        GameHelper.InitButtonClickListener(Close, 2, this);

        // tutorial stays true until a start press stores FIRST_OPENGIFT as 1, and while it is true
        // the gift shows no ad.
        tutorial = PlayerPrefs.GetInt("FIRST_OPENGIFT", 0) == 0;
    }

    public void OnButtonClick(int buttonId)
    {
        switch (buttonId)
        {
            case 0:
                if (pageIngame)
                {
                    GameVar.PressNextEnterScence = false;
                    gamecontrol.ShowPanel(Panels.PANEL_GAME_BEGIN, true);
					gamecontrol.ChangeArrowState();
                    gameObject.SetActive(false);
                    PlayerPrefs.SetInt("FIRST_OPENGIFT", 1);
                }
				else 
					{
					levelScene.SelectLevelSmall(LevelIndex);
                    PlayerPrefs.SetInt("FIRST_OPENGIFT", 1);
					}
                break;
            case 1:
                openGift();
                break;
            case 2:
                if (pageIngame)
                {
                    GameVar.PressNextEnterScence = false;
                    gamecontrol.ShowPanel(Panels.PANEL_GAME_BEGIN, true);
                    gameObject.SetActive(false);
                }
                else
                {
                    gameObject.SetActive(false);
                    // Closing from level selection withdraws the trial arrow; closing in game
                    // leaves useingame unchanged.
                    useingame = false;
                }
                break;
        }
    }

    private void openGift()
    {
        Gift.gameObject.SetActive(false);
        // Random.Range with int bounds excludes the upper bound, so the trial arrow id is 1 to 9,
        // and it also indexes Var.arrowStability, which holds all ten arrows.
        int i = Random.Range(1, 10);
        Try_ArrowId = i;
        ReadyArrow.gameObject.SetActiveRecursively(true);
		property.SetActiveRecursively(true);
		property_text.text = string.Empty + Var.arrowStability[Try_ArrowId];
        paticle.SetActiveRecursively(true);
		ReadyArrow.ChangeArrow(Try_ArrowId, true);
        useingame = true;
		finger.SetActive(true);
		setfinger (pos2.transform);
        StartCoroutine(waitforsecondtoshowAd());
    }

    private IEnumerator waitforsecondtoshowAd()
    {
        yield return new WaitForSeconds(0.8f);
        if (!tutorial)
        {
            RiseSdk.Instance.ShowAd("custom");
            // Setting handAd makes HomeKey's next resume only clear the flag instead of counting
            // toward its own ad.
            HomeKey.handAd = true;
        }
    }

	private void setfinger(Transform trans){
		finger.transform.position = trans.position;

		TweenScale _tween = finger.transform.GetComponent<TweenScale>();
		// Restarting the tween replays the finger's scale animation from its first frame at the
		// new position.
		_tween.ResetToBeginning();
	}

    public void init(int index)
    {
        LevelIndex = index;
        gameObject.SetActive(true);
    }

    void OnDisable()
    {
        if (ReadyArrow != null && paticle != null)
        {
            ReadyArrow.gameObject.SetActiveRecursively(false);
            paticle.SetActiveRecursively(false);
        }
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            OnButtonClick(2);
            useingame = false;
        }
    }
}
