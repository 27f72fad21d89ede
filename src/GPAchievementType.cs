/*
 * Two achievement kinds, numbered standard 0 and incremental 1.
 */
using UnityEngine;


public enum GPAchievementType
{
    TYPE_STANDARD = 0,
	TYPE_INCREMENTAL = 1
}
