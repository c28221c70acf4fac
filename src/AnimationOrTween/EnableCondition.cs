namespace AnimationOrTween
{
	/// <summary>
	/// These flags determine how the target will be affected when triggered.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Other listeners are not affected -- no change in their state until they become activated.
		/// In this case "DisableCondition.DisableAfterForward" is not used at all.
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// Currently disabled listeners will be enabled and played in the forward direction.
		/// Flag "DisableCondition.DisableAfterForward" can also be used with this one.
		/// </summary>

		EnableThenPlay = 1,

		/// <summary>
		/// The target will either be played in the forward or reverse direction depending on its current state.
		/// (Basically a "Toggle" flag for listened events).
		/// </summary>

		IgnoreDisabledState = 2,
	}
}
