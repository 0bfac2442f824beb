namespace AnimationOrTween
{
	/// <summary>
	/// Animation direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Negating Forward gives Reverse, and Toggle sits at 0 between them.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
