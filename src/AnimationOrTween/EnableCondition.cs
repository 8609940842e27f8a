/*
 * The three choices are declared in order with no explicit values, so they take 0, 1 and 2.
 */
using UnityEngine;

namespace AnimationOrTween
{
	public enum EnableCondition
	{
		DoNothing,
		
		EnableThenPlay,
		
		IgnoreDisabledState
	}
}
