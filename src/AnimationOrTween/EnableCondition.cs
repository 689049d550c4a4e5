namespace AnimationOrTween
{
	/// <summary>
	/// Conditions to use when enabling the target.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Choice between leaving a disabled target alone or enabling it before playing.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
