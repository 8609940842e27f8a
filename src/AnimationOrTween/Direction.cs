namespace AnimationOrTween
{
	/// <summary>
	/// Animation direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Toggle is 0 between the two signed directions.
		/// </summary>
		Reverse = -1,
		Toggle  =  0,
		Forward =  1
	}
}
