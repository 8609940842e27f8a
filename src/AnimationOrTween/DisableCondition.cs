namespace AnimationOrTween
{
	/// <summary>
	/// Behavior when the animation gets disabled.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// The sign follows Direction: 1 forward, -1 reverse, 0 never.
		/// </summary>
		DoNotDisable =     0,
		DisableAfterForward =  1,
		DisableAfterReverse = -1
	}
}
