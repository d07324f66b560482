/*
 * Score time window: today, this week or all time.
 */
using UnityEngine;

public enum GK_TimeSpan {
	TODAY    	  = 0,
	WEEK          = 1,
	ALL_TIME      = 2
}
