using System;

namespace LANBEREX.Infrastructure.Interface
{
    /// <summary>
    /// Represents a module of services within the application.
    /// </summary>
    public interface IServiceModule : IDisposable
    {
        /// <summary>
        /// Called LKIKE THE CONSTRUCTOR, to initialize the module.
        /// </summary>

        void Initialize();

        /// <summary>
        /// Called to handle the registration of services.
        /// </summary>
        void AddServices();

        /// <summary>
        /// Called to trigger any module specific initialization, once all other 
        /// modules are loaded.
        /// </summary>
        void Load();
    }
}
