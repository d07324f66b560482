/*
 * Tells a turn-based match apart from a real-time one.
 */
using UnityEngine;

public enum GK_MatchType {
	TurnBased    = 0,
	RealTime     = 1	
}
