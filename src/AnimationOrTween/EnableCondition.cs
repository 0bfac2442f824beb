namespace AnimationOrTween
{
	/// <summary>
	/// Animation play request.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is 0, the default of an unset field of this type.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
