/*
 * Quest list ordering, where ending-soon is 1 and recently-updated is 0.
 */
using UnityEngine;


public enum GP_QuestSortOrder   {
	SORT_ORDER_ENDING_SOON_FIRST      	= 1,
	SORT_ORDER_RECENTLY_UPDATED_FIRST 	= 0
}
