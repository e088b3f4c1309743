/*
 * Shows one equipment upgrade level in the UI. SetIndex highlights that level's dot sprite, fills
 * up to three progress bars from arrays given to SetProgressSpriteAmount, and writes two stat
 * bonuses from the tables chosen by equipType. It also fades the caption out over 0.2 seconds.
 * ChangeText, scheduled with Invoke, then swaps in that level's name from SetTextNames and fades
 * it back in. The name array should be set before that callback runs.
 */
using UnityEngine;

public class EquipManager : MonoBehaviour {
	public UISprite[] sprites;
	public UILabel text;
	
	public TweenAlpha actionText;
	
	public UISprite[] progressSprite;
	
	/// <summary>
	/// Picks the stat tables: 0 uses bow, 1 arrow, 2 aim. Any other value leaves both labels
	/// unchanged.
	/// </summary>
	public int equipType = 0;
	public UILabel[] label_quipData;
	
	private float[] progressSpriteAmount1;
	private float[] progressSpriteAmount2;
	private float[] progressSpriteAmount3;
	
	private string[] textNames;
	
	private int selectedIndex = -1;
	
	private void ChangeText() {
		text.text = textNames[selectedIndex];
		
		actionText.from = 0;
		actionText.to = 1;
		actionText.duration = 0.2f;
		
		actionText.ResetToBeginning();
		actionText.PlayForward();
	}
	
	private void SetEquipData(int level) {
		// Level 0 hides both stat rows, though their texts are still written below.
		bool visible = level != 0;
		for ( int i = 0; i < 2; i++ ) {
			label_quipData[i].transform.parent.gameObject.SetActive( visible );
		}
		if ( equipType == 0 ) {
			// A table value of 0.25 shows "+ 25%". The int cast truncates, so 0.257 also shows 25.
			label_quipData[0].text = "+ " + (int)(Var.bowDistanceProgress[level]*100) + "%";
			label_quipData[1].text = "+ " + (int)(Var.bowStabilityProgress[level]*100) + "%";
		}
		else if ( equipType == 1 ) {
			label_quipData[0].text = "+ " + (int)(Var.arrowDistanceProgress[level]*100) + "%";
			label_quipData[1].text = "+ " + (int)(Var.arrowStabilityProgress[level]*100) + "%";
		}
		else if ( equipType == 2 ) {
			label_quipData[0].text = "+ " + (int)(Var.aimZoomProgress[level]*100) + "%";
			label_quipData[1].text = "+ " + (int)(Var.aimStabilityProgress[level]*100) + "%";
		}
		
		
	}
	
	public void DisableInfo() {
		for ( int i = 0; i < 2; i++ ) {
			label_quipData[i].transform.parent.gameObject.SetActive( false );
		}
	}
	
	public void SetIndex(int level) {
		selectedIndex = level;
		
		SetEquipData( level );

		for(int i = 0; i < sprites.Length; i++){
			sprites[i].spriteName = "dian_2";
		}
		
		// The level doubles as an index into the sprites, the amount arrays and the names, so it
		// must fit within each of them.
		sprites[level].spriteName ="dian_1";
		
		if(progressSprite != null){
			for(int i = 0; i < progressSprite.Length;i++){
				if(progressSprite[i] != null){
					
					// A bar is updated only when its slot exists and its amount array was
					// supplied.
					if(i == 0 && progressSpriteAmount1 != null){
						progressSprite[0].fillAmount = progressSpriteAmount1[level];
					}
					
					if(i == 1 && progressSpriteAmount2 != null){
						progressSprite[1].fillAmount = progressSpriteAmount2[level];
					}
					
					if(i == 2 && progressSpriteAmount3 != null){
						progressSprite[2].fillAmount = progressSpriteAmount3[level];
					}
					
				}
			}
		}
		
		actionText.from = 1;
		actionText.to = 0;
		actionText.duration = 0.2f;
		
		actionText.ResetToBeginning();
		actionText.PlayForward();
		// Waits for the fade-out's delay plus duration, so the name is swapped while the caption
		// is transparent.
		Invoke("ChangeText", actionText.delay + actionText.duration);
	}
	
	public void SetProgressSpriteAmount( float[] amount1 , float[] amount2 , float[] amount3 ){
		progressSpriteAmount1 = amount1;
		progressSpriteAmount2 = amount2;
		progressSpriteAmount3 = amount3;
	}
	
	public void SetTextNames(string[] names) {
		textNames = names;
	}
	
}
