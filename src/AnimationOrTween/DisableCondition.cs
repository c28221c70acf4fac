namespace AnimationOrTween
{
	/// <summary>
	/// These flags determine how the tween should disable itself when it's finished.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Don't disable the finished tween at all.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// Disable the component after completing a "forward" play style.
		/// </summary>

		DisableAfterForward = 1,

		/// <summary>
		/// Disable the component after completing a "reverse" play style.
		/// </summary>

		DisableAfterReverse = -1,
	}
}
