/*
 * Four lifecycle calls: Initialize, Start, Stop and Uninitialize.
 */
namespace LANBEREX.Infrastructure.Interface.Services
{
    public interface IServiceLifeCycle
    {
        void Initialize();

        void Start();

        void Stop();

        void Uninitialize();
    }
}
