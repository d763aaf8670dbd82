namespace Common
{
    /// <summary>
    /// The rules processor's disclaimer-finder service.
    /// </summary>
    public interface IServiceDisclaimerFinder : IService
    {
        void Create(IServicesContainer parentContainer);

        void Reset();

        bool KillAfterSettingsChange { get; }
    }
}
