/*
 * Connects the plugin to the host while it runs. Start adds three plugin menu buttons, registers
 * the payment processor and subscribes to culture change notifications. Each of these returns a
 * handle that is kept in one CompositeDisposable. Stop disposes that composite, which removes
 * every handle at once. Culture changes are applied to the thread defaults and to the current
 * thread.
 */
using System;
using System.Globalization;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.RendaVik.Interfaces;
using Brarovo.Front.Api.RendaVik.Models;
using Brarovo.Front.Api.RendaVik.Service.PosApi;
using Brarovo.Front.Api.RendaVik.Service.Project;

namespace Brarovo.Front.Api.RendaVik.Service.Project.Infrastructure
{
    /// <summary>
    /// Hosted service that adds the report and receipt copy buttons, registers the payment system and follows
    /// culture changes. Everything it registers goes into _subscriptions.
    /// </summary>
    internal sealed class Subscription : IHostedService
    {
        private IPaymentProcessor _paymentProcessor;
        private IButtonToPluginsMenu _buttonToPlugins;
        private readonly IPosBridgeDocumentOperation _posBridgeDocument;
        /// <summary>
        /// This collects every registration made in Subscribe, so that disposing it once undoes
        /// them all.
        /// </summary>
        private readonly CompositeDisposable _subscriptions;
        private readonly IPluginContextWrapper _pluginContext;

        public Subscription(IPluginContextWrapper pluginContext,
            IPaymentProcessor paymentProcessor,
            IButtonToPluginsMenu buttonToPlugins,
            IPosBridgeDocumentOperation posBridgeDocument)
        {
            _paymentProcessor = paymentProcessor;
            _buttonToPlugins = buttonToPlugins;
            _posBridgeDocument = posBridgeDocument;
            _subscriptions = new CompositeDisposable();
            _pluginContext = pluginContext;
        }
        
        public void Start()
        {
            Subscribe();
        }
        
        /// <summary>
        /// After the composite is disposed, Rx disposes anything added later to it immediately.
        /// Registrations from a second Start on the same instance would therefore not stay in
        /// place.
        /// </summary>
        public void Stop()
        {
            Unsubscribe();
        }
        
        private void Subscribe()
        {
            // выполняет поключение кнопки Х-Отчета
            _subscriptions.Add(_pluginContext.Operation.AddButtonToPluginsMenu("PeP X-Report", _buttonToPlugins.XReport));
            // формирование Z-Отчета по кнопке
            _subscriptions.Add(_pluginContext.Operation.AddButtonToPluginsMenu("PeP Z-Report", _buttonToPlugins.ZReport));
            // the terminal prints a copy of the last receipt
            _subscriptions.Add(_pluginContext.Operation.AddButtonToPluginsMenu("PeP Receipt Copy", tuple => _posBridgeDocument.PrintCopyDocument(tuple.viewManager)));
            // регистрирует систему оплаты
            _subscriptions.Add(_pluginContext.Operation.RegisterPaymentSystem(_paymentProcessor, showSeparateButton: false));
            // подписка на изменение локализации
            _subscriptions.Add(_pluginContext.Notification.CurrentCultureChanged
                .Subscribe(xc => InitLocalization(xc.Item1, xc.Item2)));
        }

        private void Unsubscribe()
        {
            _subscriptions.Dispose();
        }
        
        private void InitLocalization(CultureInfo culture = null, CultureInfo uiCulture = null)
        {
            // The host terminal settings are used only when both cultures are null. If just one is
            // null, that null is assigned as it stands.
            if (culture == null && uiCulture == null)
            {
                var hts = _pluginContext.Operation.GetHostTerminalSettings();
                culture = hts.Culture;
                uiCulture = hts.UICulture;
            }
            // The process defaults apply to threads created later. The two lines after this one
            // change the thread that delivered the notification.
            CultureInfo.DefaultThreadCurrentUICulture = uiCulture;
            CultureInfo.DefaultThreadCurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = uiCulture;
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}
