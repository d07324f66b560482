/*
 * Delivery mode for match data: reliable or unreliable sending.
 */
using UnityEngine;

public enum GK_MatchSendDataMode {
	RELIABLE    = 0,
	UNRELIABLE  = 1
}
