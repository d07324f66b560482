using UnityEngine;


/// <summary>
/// Numbers do not follow a single progression: Declined (2) comes before Matching (3) and Active
/// (4).
/// </summary>
public enum GK_TurnBasedParticipantStatus
{

	/// <summary>
	/// Zero, the default for an unset participant.
	/// </summary>
	Unknown = 0,

        /// <summary>
        /// Participant is invited.
        /// </summary>
	Invited = 1,

        /// <summary>
        /// Participant declined an invitation.
        /// </summary>
	Declined = 2,

        /// <summary>
        /// Participant is required to take action in order
        /// for the match to progress.
        /// </summary>
	Matching = 3,

        /// <summary>
        /// Participant has accepted the match and automatching
        /// criteria has been met.
        /// </summary>
	Active = 4,

        /// <summary>
        /// The match has ended and is DONE for participant.
        /// </summary>
	Done = 5
}
