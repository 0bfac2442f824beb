namespace AnimationOrTween
{
	/// <summary>
	/// When should the gameObject be disabled?
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// These numbers match Direction: -1 pairs with Reverse and 1 with Forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
