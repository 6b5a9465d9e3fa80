/*
 * Start and stop pair that AppHostExtension calls on each registered service, stopping them in
 * reverse order.
 */
namespace Brarovo.Front.Api.RendaVik.Interfaces
{
    internal interface IHostedService
    {
        void Start();
        void Stop();
    }
}
