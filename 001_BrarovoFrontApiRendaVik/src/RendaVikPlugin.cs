using System;
using Microsoft.Extensions.DependencyInjection;
using Brarovo.Front.Api.RendaVik.Interfaces;
using Brarovo.Front.Api.RendaVik.Resources;
using Brarovo.Front.Api.RendaVik.Service.Project.Infrastructure;
using Brarovo.Front.Api.RendaVik.Service.Project.Validators;

namespace Brarovo.Front.Api.RendaVik
{
    /// <summary>
    /// The class the host program creates. It starts the plug-in's services, which add the menu
    /// buttons and register the payment system; Dispose removes them again.
    /// </summary>
    public sealed class RendaVikPlugin : IFrontPlugin
    {
        private readonly DIContainer _container;

        public RendaVikPlugin()
        {
            var log = PluginContext.Log;
            if (LicenseValidator.IsTrialVersionExpired())
            {
                log.Error(Language.TrialVersionHasExpired);
                return;
            }

            _container = new DIContainer();
            if (!_container.Services.GetRequiredService<IValidator>().IsValidConfig(out var error))
            {
                log.Error(string.Format(Language.PluginFailedToStart, error));
                _container.Dispose();
                _container = null;
                return;
            }

            log.Info(Language.PluginStartedSuccessfully);
        }

        public void Dispose()
        {
            _container?.Dispose();
        }
    }
}
