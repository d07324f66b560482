using UnityEngine;

/**
 * The type of a game request.
 */
public enum GPGameRequestType
{
	/**
	* An asking request type.
	*/
	TYPE_WISH = 2,

	/**
	* A giving request type.
	*/
	TYPE_GIFT = 1
}
