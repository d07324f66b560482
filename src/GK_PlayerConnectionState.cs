/*
 * A match player's connection state: unknown, connected or disconnected.
 */
using UnityEngine;

public enum GK_PlayerConnectionState {
	Unknown,
	Connected,
	Disconnected
}
