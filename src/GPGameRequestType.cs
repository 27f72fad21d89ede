/*
 * Game request kinds, numbered gift 1 and wish 2.
 */
using UnityEngine;

public enum GPGameRequestType
{
	TYPE_GIFT = 1,
	TYPE_WISH = 2
}
