namespace AnimationOrTween
{
	/// <summary>
	/// Animation direction flags.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		/// <summary>
		/// Toggle is 0 and so the default; Forward and Reverse differ only in sign.
		/// </summary>
		Toggle = 0,
		Forward = 1,
	}
}
