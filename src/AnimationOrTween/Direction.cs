namespace AnimationOrTween
{
	/// <summary>

	/// Direction to use when playing the animation.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values double as playback sign: -1 backward, 1 forward, 0 flips current direction.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
