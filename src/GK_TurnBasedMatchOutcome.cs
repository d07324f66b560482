using UnityEngine;


/// <summary>
/// Values 1 to 5 are this player's own result. Values 6 to 9 are placings in a multiplayer match,
/// First at 6 up to Fourth at 9.
/// </summary>
public enum GK_TurnBasedMatchOutcome 
{
	/// <summary>
	/// Zero, the default, means no outcome has been set.
	/// </summary>
	None = 0,

        /// <summary>
        /// This player resigned from the match.
        /// </summary>
	Quit = 1,

        /// <summary>
        /// This player won the match.
        /// </summary>
	Won = 2,

        /// <summary>
        /// This player lost the match.
        /// </summary>
	Lost = 3,

        /// <summary>
        /// This match is a tie.
        /// </summary>
	Tied = 4,

        /// <summary>
        /// There is no deadline for turns in this match,
        /// but this player did not respond in time.
        /// </summary>
	TimeExpired = 5,

        /// <summary>
        /// This player came in first in this multiplayer match.
        /// </summary>
	First = 6,

        /// <summary>
        /// This player came in second in this multiplayer match.
        /// </summary>
	Second = 7,

        /// <summary>
        /// This player came in third in this multiplayer match.
        /// </summary>
	Third = 8,

        /// <summary>
        /// This player came in fourth in this multiplayer match.
        /// </summary>
	Fourth = 9
}
