/*
 * Whether scores are gathered from friends only or from all players.
 */
using UnityEngine;

public enum GK_CollectionType {
	FRIENDS        = 0,
	GLOBAL         = 1
	
}
