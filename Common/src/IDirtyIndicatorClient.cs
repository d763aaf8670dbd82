namespace Common
{
    /// <summary>
    /// Content that knows whether it changed since it was loaded or saved.
    /// </summary>
    public interface IDirtyIndicatorClient
    {
        bool IsDirty { get; set; }
    }
}
