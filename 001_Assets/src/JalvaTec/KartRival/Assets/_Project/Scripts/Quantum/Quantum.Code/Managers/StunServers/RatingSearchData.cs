using System;

/// <summary>
/// One step of a matchmaking search: how far the lobby rating may be from the player's, how long a created lobby
/// waits for an opponent, and whether the search moves on to other regions.
/// </summary>
[Serializable]
public struct RatingSearchData
{
	public bool AnyRatingAllowed;

	public int RatingRange;

	public int SecondsToExpire;

	public bool CheckOtherRegions;
}
