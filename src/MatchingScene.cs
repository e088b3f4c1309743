/*
 * Drives the matchmaking screen shown before an online match, as a small state machine advanced
 * from Update. Enabling the object fills in the local player's card and starts the opponent wheel
 * spinning. A call to ShowResult picks the opponent's icon and hands it to the wheel. Once the
 * wheel reports it has stopped, the opponent card fades in, and 0.4 s later the reward coins
 * appear. After timeCoinLast more seconds the game scene loads, while more than 58 s in the
 * rolling state shows a failure toast and goes back.
 */
using UnityEngine;


public class MatchingScene : MonoBehaviour
{
	/// <summary>
	/// Values of state; SHOW_MONEY is entered only through ShowMoneyEffect, not through
	/// ChangeState.
	/// </summary>
	const int STATE_ROLLING = 1;
	const int STATE_SHOW_OPPO = 2;
	const int STATE_SHOW_MONEY = 3;
	
	
	public LevelScene levelScene;
	public VsOnlineStageManager vsOnlineScene;
	public Wheel oppoWheel;
	public GameObject playerMine;
	UISprite playerHeadA;
	UILabel playerLevelA;
	UILabel playerNameA;
	UILabel playerCoinA;
	public GameObject playerOppo;
	UILabel playerLevelB;
	UILabel playerNameB;
	UILabel playerCoinB;
	
	public GameObject rewardObject;
	GameObject rewardLight;
	CoinEffect coinEffect;
	
	public UISprite spriteCountingDown;
	public UILabel textCountingDown;

	int state;
	/// <summary>
	/// Seconds spent in the current state; ChangeState zeroes it, and while rolling it drives both
	/// the timeout and the countdown text.
	/// </summary>
	float time;
	/// <summary>
	/// Seconds since the coin reward appeared; only the SHOW_MONEY branch of Update adds to it.
	/// </summary>
	float totalTime;
	/// <summary>
	/// Opponent icon set by ShowResult; until then it stays -1, which would make the sprite name
	/// head-1.
	/// </summary>
	int oppo_icon_index = -1;
	/// <summary>
	/// Length of the reward phase before the game scene loads; the light turns on 0.5 s earlier, at
	/// 1.6 s.
	/// </summary>
	float timeCoinLast = 2.1f;
	
	/// <summary>
	/// Each path must exist under its parent, or Find returns null and Awake throws on
	/// GetComponent.
	/// </summary>
	void Awake()
	{
		playerHeadA = playerMine.transform.Find("playerHead/head").GetComponent<UISprite>();
		playerLevelA = playerMine.transform.Find("playerLevel").GetComponent<UILabel>();
		playerLevelB = playerOppo.transform.Find("playerLevel").GetComponent<UILabel>();
		playerNameA = playerMine.transform.Find("playerName").GetComponent<UILabel>();
		playerNameB = playerOppo.transform.Find("playerName").GetComponent<UILabel>();
		playerCoinA = playerMine.transform.Find("playerCoin").GetComponent<UILabel>();
		playerCoinB = playerOppo.transform.Find("playerCoin").GetComponent<UILabel>();
		
		rewardLight = rewardObject.transform.Find("light").gameObject;
		coinEffect = rewardObject.transform.GetComponent<CoinEffect>();
	}

    void ChangeState(int state)
    {
		this.state = state;
		// Zeroing time restarts the 58 s timeout and the countdown display on every state change.
		time = 0;
        switch (state)
        {
            case STATE_ROLLING:
                oppoWheel.StartRolling(18000000f, 0, 2);
                // ShowPlayerOppo fades the wheel to alpha 0, so the tween is stopped and the alpha
                // restored before it spins again.
                oppoWheel.GetComponent<TweenAlpha>().enabled = false;
                oppoWheel.GetComponent<UISprite>().alpha = 1;
                
				playerOppo.SetActiveRecursively(false);
				rewardObject.SetActiveRecursively(false);
				spriteCountingDown.gameObject.SetActiveRecursively(true);
                break;
            case STATE_SHOW_OPPO:
				spriteCountingDown.gameObject.SetActiveRecursively(false);
				ShowPlayerOppo();
				break;
        }
    }

    void OnEnable()
    {
		playerHeadA.spriteName = "head" + ItemManager.Instance().GetIconIndex(Var.ID_SELF);
		playerHeadA.MakePixelPerfect();
		playerLevelA.text = "Lv."+ItemManager.Instance().GetLevel(Var.ID_SELF);
		playerNameA.text = ""+ItemManager.Instance().GetName(Var.ID_SELF);
		playerCoinA.text = "*"+GameVar.EntryFee;

		coinEffect.Init(false, GameVar.RewardCoin, 2.5f, true,playerMine.transform,playerOppo.transform,true,true);
		ChangeState(STATE_ROLLING);
    }

    public void ShowMoneyEffect()
    {
        rewardObject.SetActiveRecursively(true);
		rewardLight.SetActiveRecursively(false);
		// Set directly rather than through ChangeState, so time is not reset; from the next frame
		// Update runs the money branch.
		state = STATE_SHOW_MONEY;
	}

	void ShowPlayerOppo()
	{
		// Both fades last 0.4 s, matching the Invoke delay below, so the coins appear as the
		// opponent card finishes fading in.
		TweenAlpha wheelFade = oppoWheel.GetComponent<TweenAlpha>(); 
		wheelFade.from = 1;
		wheelFade.to = 0;
		wheelFade.duration = 0.4f;
		wheelFade.ResetToBeginning();
		wheelFade.PlayForward();
		
		playerOppo.gameObject.SetActiveRecursively(true);
		// Starts invisible so the TweenAlpha below can fade it from 0 to 1.
		playerOppo.GetComponent<UIWidget>().alpha = 0;
		UISprite sprite = playerOppo.transform.Find("playerHead/head").GetComponent<UISprite>();
		sprite.spriteName = "head" + oppo_icon_index;
		sprite.MakePixelPerfect();
		playerLevelB.text = "Lv."+ItemManager.Instance().GetLevel(Var.ID_OPPO);
		playerNameB.text = ItemManager.Instance().GetName(Var.ID_OPPO);
		playerCoinB.text = "*"+GameVar.EntryFee;
		
		TweenAlpha oppoFade = playerOppo.GetComponent<TweenAlpha>(); 
		oppoFade.from = 0;
		oppoFade.to = 1;
		oppoFade.duration = 0.4f;
		oppoFade.ResetToBeginning();
		oppoFade.PlayForward();
		
		Invoke("ShowMoneyEffect", 0.4f);
	}

	public void ShowResult()
	{
		// ShowPlayerOppo builds the opponent head sprite from this index, so it must be set before
		// the wheel stops.
		oppo_icon_index = ItemManager.Instance().GetIconIndex(Var.ID_OPPO);
		oppoWheel.SetResult(oppo_icon_index);
	}

	void ShowTimeCountingDown()
	{
		// Casting truncates, so 3.9 s of waiting shows as 3.
		textCountingDown.text = Utils.FormatTimeInt((int)time);
	}

	void Update()
	{
		if (state == STATE_ROLLING)
		{
			// The wheel stopping is the only way out of the rolling state.
			if (oppoWheel.GetState() == Wheel.STATE_STOPPED)
			{
                ChangeState(STATE_SHOW_OPPO);
            }
			else
			{
				time += Time.deltaTime;
				
				// After 58 s of rolling the match is given up and the back button handler leaves
				// the screen.
				if (time > 58)
				{
					Platform.ShowToast(Var.TOAST_ID_MATCH_FAILED);
					vsOnlineScene.OnButtonClick(Var.BUTTON_ID_BACK);
				}  
			}
			ShowTimeCountingDown();
		}
		else if (state == STATE_SHOW_MONEY)
		{
			totalTime += Time.deltaTime;
			
			if (totalTime > timeCoinLast)
			{
				GameHelper.GotoGameScene(GameMode.VsOnline);
			}
			else
			{
				// With timeCoinLast 2.1 the divisor is 1.6, so ratio reaches 1 at 1.6 s and the
				// light turns on; the scene changes after 2.1 s.
				float ratio = totalTime / (timeCoinLast - 0.5f);
				// Checking active keeps the light from being re-enabled every frame once it is on.
				if (ratio >= 1.0f && rewardLight.active == false)
				{
					rewardLight.SetActiveRecursively(true);
			    }
			}
		}
	}



}
