/*
 * Records whether a festival's date range contains the current date. Sorting puts active festivals
 * first, then orders by ascending index.
 */
using UnityEngine;

public class FestivalDate : System.IComparable {
	public int index;
	public int start_date, end_date;
	public bool is_festival;
	
	public FestivalDate( int index, int start_date, int end_date, int current_date ) {
		this.index = index;
		this.start_date = start_date;
		this.end_date = end_date;
		// Both bounds are inclusive: for a range of 10 to 20, dates 10 and 20 both count.
		if ( current_date <= end_date && current_date >= start_date ) is_festival = true;
		else is_festival = false;
	}
	
	public int CompareTo( object obj ) {
		FestivalDate other = obj as FestivalDate;
		if ( is_festival == other.is_festival && index == other.index ) return 0;
		if ( is_festival && !other.is_festival ) return -1;
		// With equal status, the higher index sorts later: index 5 against 3 gives 1.
		if ( !is_festival && other.is_festival || index >= other.index ) return 1;
		return -1;
	}
}
