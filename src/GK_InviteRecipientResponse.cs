/*
 * How an invited player answered, or why the invitation went unanswered.
 */
using UnityEngine;

public enum GK_InviteRecipientResponse {
	Accepted,
	Declined,
	Failed,
	Incompatible,
	UnableToConnect,
	NoAnswer
}
