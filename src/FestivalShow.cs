/*
 * Deactivates the object and its children at Awake unless the current festival equals
 * FESTIVAL_TYPE. Show toggles it later.
 */
using UnityEngine;

public class FestivalShow : MonoBehaviour {
	public Festivals FESTIVAL_TYPE = Festivals.Christmas;
	
	void Awake() {
		if ( GameHelper.GetFestivalType() != FESTIVAL_TYPE )	gameObject.SetActiveRecursively( false );
	}
	
	public void Show( bool visible ) {
		gameObject.SetActiveRecursively( visible );
	}
}
