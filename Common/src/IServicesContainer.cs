using System;

namespace Common
{
    /// <summary>
    /// A service kept in an IServicesContainer.
    /// </summary>
    public interface IService
    {
    }

    /// <summary>
    /// Services by type, as the editor's preview and the rules processor's services use them.
    /// </summary>
    public interface IServicesContainer
    {
        void AddService(IService service);

        void AddService(IService service, Type type);

        void RemoveService(Type type);

        void Flush();

        IService FindSerice(Type type);

        T FindService<T>() where T : class, IService;

        T GetService<T>() where T : class, IService, new();

        void ResetAfterSettingsChange();
    }
}
