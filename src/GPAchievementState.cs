using UnityEngine;

/**
 * The state of an achievement.
 */
public enum GPAchievementState
{
	/**
	* An achievement that is revealed to players.
	*/
	STATE_REVEALED = 1,

	/**
	* An achievement that is currently unlocked.
	*/
	STATE_UNLOCKED = 0,

	/**
	* An achievement that is yet to be revealed to the player.
	*/
	STATE_HIDDEN = 2
}
