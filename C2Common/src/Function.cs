namespace C2Common
{
    /// <summary>
    /// A function of one argument that returns a result.
    /// </summary>
    public delegate TResult Function<T, TResult>(T arg);
}
