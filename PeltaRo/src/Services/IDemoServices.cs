/*
 * Contract for a component that is started and stopped on demand.
 */
namespace PeltaRo.Services
{
    public interface IDemoServices
    {
        void Start();
        void Stop();
    }
}
