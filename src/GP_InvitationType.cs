/*
 * The kind of match an invitation is for: real-time or turn-based.
 */
using UnityEngine;


public enum GP_InvitationType {	
	INVITATION_TYPE_REAL_TIME = 0,	
	INVITATION_TYPE_TURN_BASED = 1


	
}
