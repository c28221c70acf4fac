namespace Facebook.Unity
{
    /// <summary>
    /// Generic facebook delegate which calls an  action
    /// once the facebook operation has completed.
    /// </summary>
    /// <param name="result">A result that implements the IResult interface</param>
    /// <typeparam name="T">The generic param</typeparam>
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
