/*
 * Festival identifiers: NON_SORT is zero, NONE is one and Christmas is two.
 */
using UnityEngine;


public enum Festivals {
	NON_SORT,
	NONE,
	Christmas,
};
