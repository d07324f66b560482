/*
 * Leaderboard time window: today, this week or all time, numbered 0 to 2.
 */
using UnityEngine;

public enum GPBoardTimeSpan  {
    TODAY = 0 , // 0,
    WEEK = 1 , // 1,
    ALL_TIME = 2 // 2
}
