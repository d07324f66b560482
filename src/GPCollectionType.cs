using UnityEngine;

/// <summary>
/// GLOBAL is 0 and FRIENDS is 1, the reverse of GK_CollectionType.
/// </summary>
public enum GPCollectionType  {

	// Valid collection constant that gets scores only for friends of the current player.
	FRIENDS        = 1,
	
	// Valid collection constant that gets scores for all players.
	GLOBAL         = 0
}
