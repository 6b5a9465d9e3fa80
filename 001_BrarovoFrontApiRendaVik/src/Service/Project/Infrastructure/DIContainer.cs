/*
 * Builds the plugin's dependency container. Every service is registered as a singleton, and
 * Subscription is registered as a hosted service. The host is started as soon as the provider is
 * built. Dispose undoes this in reverse order, first stopping the host and then disposing the
 * provider.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Brarovo.Front.Api.RendaVik.Extension;
using Brarovo.Front.Api.RendaVik.Interfaces;
using Brarovo.Front.Api.RendaVik.Service.PaymentProcessors;
using Brarovo.Front.Api.RendaVik.Service.PosApi;
using Brarovo.Front.Api.RendaVik.Service.Project.Validators;
using Brarovo.Front.Api.RendaVik.Service.Storages;

namespace Brarovo.Front.Api.RendaVik.Service.Project.Infrastructure
{
    internal class DIContainer : IDisposable
    {
        /// <summary>
        /// This provider owns every singleton registered below, and disposing it disposes them as
        /// well.
        /// </summary>
        internal readonly ServiceProvider Services;
        /// <summary>
        /// The log comes from the static PluginContext because this field is initialised before the
        /// container exists.
        /// </summary>
        private readonly ILog _log = PluginContext.Log;
        
        internal DIContainer()
        {
            var serviceCollection = new ServiceCollection();
            RegisterServices(serviceCollection);
            // Each service is built lazily by the provider. PaymentProcessor, for example,
            // receives the bridge, wrapper, document, validator and storage singletons through its
            // constructor.
            Services = serviceCollection.BuildServiceProvider();
            // StartHost runs as soon as the provider exists. The registrations must therefore be
            // complete before this line.
            Services.StartHost();
        }
        
        private void RegisterServices(IServiceCollection services)
        {
            services.AddSingleton<IPosBridgeDocumentOperation, PosBridgeDocumentOperation>();
            services.AddSingleton<IPosBridgePaymentOperation, PosBridgePaymentOperation>();
            services.AddSingleton<IPosBridgeReportOperation, PosBridgeReportOperation>();
            services.AddSingleton<ITransactionValidator, TransactionValidator>();
            services.AddSingleton<IPluginContextWrapper, PluginContextWrapper>();
            services.AddSingleton<IDocumentTransaction, DocumentTransaction>();
            services.AddSingleton<IButtonToPluginsMenu, ButtonToPluginsMenu>();
            services.AddSingleton<IPaymentProcessor, PaymentProcessor>();
            services.AddSingleton<ISettingsService, SettingsService>();
            services.AddSingleton<IXElementCreator, XElementCreator>();
            services.AddSingleton<IDocumentReport, DocumentReport>();
            services.AddSingleton<IValidator, Validator>();
            services.AddSingleton<IStorage, Storage>();
            // Subscription is the hosted service whose Start adds the menu buttons and registers
            // the payment processor with the host.
            services.AddHostedService<Subscription>();
        }
        
        /// <summary>
        /// Each step has its own try block, so a failure while stopping the host still lets the
        /// provider be disposed. Errors are logged and not rethrown.
        /// </summary>
        public void Dispose()
        {
            try{Services.StopHost();}
            catch (Exception e)
            {
                _log.DebugError(e);
            }
            try{Services.Dispose();}
            catch (Exception e)
            {
                _log.DebugError(e);
            }
        }
    }
}
