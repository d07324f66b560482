using UnityEngine;

/**
 * The type of an achievement.
 */
public enum GPAchievementType
{
	/**
	* An achievement in the format of reach X goal.
	*/
	TYPE_STANDARD = 0,

	/**
	* An achievement in the format of how many steps to reach goal X. When a certain number of steps
	* has been reached (depending on the achievement), a standard achievement is awarded.
	*/
	TYPE_INCREMENTAL = 1

}
