namespace AnimationOrTween
{
	/// <summary>
	/// Which event should trigger the animation?
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Implicit values 0 to 13 in order. Unity saves enums as numbers, so inserting a member
		/// shifts saved choices.
		/// </summary>
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
