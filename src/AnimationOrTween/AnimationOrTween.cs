/*
 * Enums for tween play direction and enable or disable conditions; in Direction and
 * DisableCondition, 1 means forward, -1 reverse and 0 neither.
 */
using UnityEngine;
 
namespace AnimationOrTween
{
	public enum DisableCondition
	{
		DoNotDisable = 0,
		DisableAfterForward = 1,
		DisableAfterReverse = -1,
	}

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
