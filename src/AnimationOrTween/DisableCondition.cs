namespace AnimationOrTween
{
	/// <summary>
	/// What to do when all the tween animations finish.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Signs match Direction, so a direction can be compared to its disable condition.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
