/*
 * Registers services of the project's own IHostedService interface as singletons in a Microsoft
 * dependency-injection container. It starts every resolved instance in registration order and
 * stops them in reverse, so the last one started is the first one stopped.
 */
using System;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Brarovo.Front.Api.RendaVik.Interfaces;

namespace Brarovo.Front.Api.RendaVik.Extension
{
    internal static class AppHostExtension
    {
        public static IServiceCollection AddHostedService<THostedService>(this IServiceCollection services) where THostedService : class, IHostedService
        {
            if (services == null)
            {
                throw new ArgumentNullException();
            }

            // TryAddEnumerable skips a second registration of the same implementation type, so
            // calling this twice for one type still yields a single instance.
            services.TryAddEnumerable(ServiceDescriptor.Singleton<IHostedService, THostedService>());
            return services;
        }

        public static void StartHost(this IServiceProvider services)
        {
            IHostedService[] instances = services.GetServices<IHostedService>().ToArray();

            foreach (IHostedService instance in instances)
            {
                // An exception thrown by any Start ends the loop, and the services after it are
                // never started.
                instance.Start();
            }
        }

        public static void StopHost(this IServiceProvider services)
        {
            // Reverse is applied before ToArray, so the loop walks registrations from last to
            // first.
            IHostedService[] instances = services.GetServices<IHostedService>().Reverse().ToArray();
            foreach (IHostedService instance in instances)
            {
                instance.Stop();
            }
        }

    }
}
