/*
 * Fills the grid of 150 small levels each time it is enabled. For every index it works out lock
 * state, stars and cup from saved progress into a LevelSmallData, then applies that to the
 * pre-placed smallLevels object with the same index. A marker object is placed once at the newest
 * unlocked level, and the connecting lines beyond it are dimmed. Clicking an unlocked item opens
 * the ready dialog, whose Start passes its index to LevelScene.SelectLevelSmall.
 */
using UnityEngine;

class LevelSmallData {
	public int 						levelIndex;
	public bool						locked;
	public int						mapType;
	public int						starCount;
	public int						cupStatus;		// 0, unplayed, 1, complete with gold, 2, complete without gold
}

public class LevelSmallManager : MonoBehaviour, OnItemClickerListener {
	
	public UIScrollView 			scrollView;
	
	public GameObject 				itemResource;

	public LevelScene				levelScene;

	public DialogReady				dialogReady;
	
	public GameObject[] smallLevels;
	public GameObject[] lines;
	GameObject index;

	public GameObject[] MapBg;
	
	/// <summary>
	/// Indices past smallLevels are ignored. The item's ItemClicker carries index as its id, which
	/// OnItemClick later passes on.
	/// </summary>
	private void AddItem(LevelSmallData item, int index) {

		if (index >= smallLevels.Length)
		{
			return;
		}
		GameObject go = smallLevels[index];
		
		go.GetComponent<UIDragScrollView>().scrollView = scrollView;
		Transform tf = go.transform;
		ItemClicker ic = go.GetComponent<ItemClicker>();
		ic.itemClickListener	= this;
		ic.scrollViewId			= 1;
		ic.id					= index;
		
		UISprite bg = (UISprite)tf.Find("bg").GetComponent("UISprite");
		UISprite star = tf.Find("star").GetComponent<UISprite>();
		UISprite iconLock = tf.Find("lock").GetComponent<UISprite>();
		UILabel label = tf.Find("level").GetComponent<UILabel>();
		UISprite cup = tf.Find("cup").GetComponent<UISprite>();
		
		label.text = "" + item.levelIndex;
		label.material.color = Color.white;
		star.gameObject.SetActive(false);
        // Stars are hidden for locked or unplayed items (starCount -1) and for map types 1 and 2.
        // Otherwise the first starCount of the three show "stara", so 2 gives stara, stara, starb.
        if (item.starCount == -1 || item.mapType == 1 || item.mapType == 2)
        {
            tf.Find("star1").gameObject.SetActiveRecursively(false);
            tf.Find("star2").gameObject.SetActiveRecursively(false);
            tf.Find("star3").gameObject.SetActiveRecursively(false);
		} else {
			for (int i=1; i<=3; i++) {
				GameObject starIcon = tf.Find("star" + i).gameObject;
				starIcon.SetActiveRecursively(true);
				if (i <= item.starCount) {
					starIcon.GetComponent<UISprite>().spriteName = "stara";
				} else {
					starIcon.GetComponent<UISprite>().spriteName = "starb";
				}
			}
		}
		
		if (item.locked) {
			go.GetComponent<ItemClicker>().enabled = false;
			go.GetComponent<UIPlayAnimation>().enabled = false;
			// Every fifth item (indices 4, 9, 14 and so on) gets the alternate background.
			if(index !=0 && (index +1)%5==0)
                {
                    bg.spriteName = "guanka_4";
                }
			else
                {
                    bg.spriteName = "guanka_2";
                }

			iconLock.enabled = true;
			label.enabled = false;
		} else {
			go.GetComponent<ItemClicker>().enabled = true;
			go.GetComponent<UIPlayAnimation>().enabled = true;
            if (index != 0 && (index + 1) % 5 == 0)
                {
                    bg.spriteName = "guanka_3";
                }
           else
               {
               bg.spriteName = "guanka_1";
               }
			iconLock.enabled = false;
			label.enabled = true;
        }

        // cupStatus 2 uses the other cup sprite and hides the cup's child Sprite.
        if (item.cupStatus == 0) {
			cup.gameObject.SetActiveRecursively(false);
		} else {
			cup.gameObject.SetActiveRecursively(true);
			if (item.cupStatus == 1) {
				cup.spriteName = "rewardcup";	// gold cup
			} else {
				cup.spriteName = "rewardcupx";
				cup.transform.Find("Sprite").gameObject.SetActiveRecursively(false);
			}
		}

		if (item.mapType == 1 || item.mapType == 2) {
			label.color = Color.white;
		}
	}
	
	public void OnEnable() {
		int unlock = GameVar.GetNewLevelSmallUnlockCount();
		if (index == null)
			{
				int indexposition = unlock;
				// The marker is clamped to index 148 and created only while index is null, so
				// later enables don't move it.
				if(unlock >= 148)
					{
						indexposition= 148;
					}
				index = Instantiate(Resources.Load("index") as GameObject) as GameObject;
						index.transform.parent= smallLevels[indexposition].transform;
						index.transform.localScale = Vector3.one;
			}
		// Lines from index unlock onward lose their activeline; the loop stops at the first null
		// entry.
		for (int i =0 ;i < lines.Length ;i++)
		{
			if (i >= unlock)
			{
				if(lines[i] == null)
				break;
				lines[i].transform.FindChild("activeline").transform.gameObject.SetActive(false);
			}
		}
		for (int i = 0; i < 150; i++) {
			LevelSmallData data = new LevelSmallData();
			data.levelIndex = (i+1);
			// The comparison is strict, so index unlock itself is open: unlock 3 leaves indices 0
			// to 3 playable.
			data.locked = i > unlock; 
			if (GameHelper.UNLOCKALL) {
				data.locked = false;
			}
			DataLevel dataLevel = LevelLoader.getNewLevel(i);
			data.mapType = dataLevel.mapType;
			data.starCount = data.locked ? -1 : (data.mapType == 0 ? GameVar.GetNewLevelSmallStarCount(i) : -1);
			int score = GameVar.GetNewLevelHighestScore(i);
			// Cup is 1 when the best score reaches scoreTargetMax and 2 for a lower non-zero
			// score. It is 0 when unscored, locked or not map type 0.
			data.cupStatus = data.locked ? 0 : (data.mapType == 0 ? (score >= dataLevel.scoreTargetMax ? 1 : (score == 0 ? 0 : 2)) : 0);
			if (score == 0 && data.starCount == 0) {	// not played
				data.starCount = -1;
            }
            AddItem(data, i);
		}
	}
	
	public void OnItemClick(int scrollViewId, int itemId) {
		dialogReady.init(itemId);
	}
}
