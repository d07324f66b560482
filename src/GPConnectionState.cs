using UnityEngine;

/**
 * The state of the connection.
 */
public enum GPConnectionState
{
	/**
	* Unconfigured state.
	*/
	STATE_UNCONFIGURED = 0,

	/**
	* Connected to API.
	*/
	STATE_CONNECTED = 3,

	/**
	* Connecting to API.
	*/
	STATE_CONNECTING = 2,

	/**
	* Disconnected to API.
	*/
	STATE_DISCONNECTED = 1
}
