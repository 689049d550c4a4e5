namespace AnimationOrTween
{
	/// <summary>

	/// When the tween is activated by a script event trigger, here is what will cause it to play.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// No explicit values, so members are numbered from 0 in order; inserting one shifts all
		/// later values and any stored numbers.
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
