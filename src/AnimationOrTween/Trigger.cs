namespace AnimationOrTween
{
	/// <summary>
	/// Play direction based on the state.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// Event that starts the play; the True and False forms fire only on that state of the
		/// event.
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
