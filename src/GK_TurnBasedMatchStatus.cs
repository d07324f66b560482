using UnityEngine;


/// <summary>
/// Unknown is 0, so an unset status reads as unknown. Matching (3) lasts until the match has
/// started.
/// </summary>
public enum GK_TurnBasedMatchStatus
{
        /// <summary>
        /// The match status is unknown.
        /// </summary>
	Unknown = 0,

        /// <summary>
        /// The match is active.
        /// </summary>
	Open = 1,

        /// <summary>
        /// The match has completed.
        /// </summary>
	Ended = 2,

        /// <summary>
        /// The local player is in the process of initializing
        /// the match (either by accepting an invitation or
        /// choosing automatch).
        /// 
        /// The local player will remain in this state until
        /// the match has started.
        /// </summary>
	Matching = 3
}
