// Stand-in for the host program's side of the API: what the host hands a plug-in (log, operations,
// data folder, culture changes) in its plainest working form, used by 001's example and tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Brarovo.Front.Api.Data.Common;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Data.Print;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.Host
{
    /// <summary>
    /// Gives a plug-in an in-memory host whose services mostly record calls instead of acting on
    /// them. The constructor sets the static PluginContext members: a log and an operation service
    /// that write to the given TextWriter, an integration service that returns the given folder,
    /// and a notification service. LoadPlugin creates the first exported, non-abstract IFrontPlugin
    /// type with its parameterless constructor, and First throws if the assembly has none. Buttons,
    /// payment systems, printed slips and error popups are kept in public collections, and Print
    /// turns the document markup into plain 40-character lines.
    /// </summary>
    public sealed class FrontHost
    {
        public FrontHost(string dataStorageDirectory, TextWriter output)
        {
            Operations = new OperationService(output);
            Notifications = new NotificationService();
            PluginContext.Log = new ConsoleLog(output);
            PluginContext.Operations = Operations;
            PluginContext.Integration = new IntegrationService(dataStorageDirectory);
            PluginContext.Notifications = Notifications;
        }

        public OperationService Operations { get; }
        public NotificationService Notifications { get; }

        /// <summary>Creates the first public plug-in class of the assembly, as the host does at its start.</summary>
        public IFrontPlugin LoadPlugin(Assembly assembly)
        {
            var type = assembly.GetExportedTypes().First(t => typeof(IFrontPlugin).IsAssignableFrom(t) && !t.IsAbstract);
            return (IFrontPlugin)Activator.CreateInstance(type);
        }
    }

    public sealed class ConsoleLog : ILog
    {
        private readonly TextWriter _output;

        public ConsoleLog(TextWriter output) => _output = output;

        public void Info(string message) => _output.WriteLine("[INFO] " + message);
        public void Warn(string message) => _output.WriteLine("[WARN] " + message);
        public void Error(string message) => _output.WriteLine("[ERROR] " + message);
    }

    public sealed class OperationService : IOperationService
    {
        private readonly TextWriter _output;

        public OperationService(TextWriter output) => _output = output;

        public Dictionary<string, Action<(IViewManager viewManager, IReceiptPrinter printer)>> Buttons { get; } =
            new Dictionary<string, Action<(IViewManager viewManager, IReceiptPrinter printer)>>();
        public List<IPaymentProcessor> PaymentSystems { get; } = new List<IPaymentProcessor>();
        public List<string> Printed { get; } = new List<string>();
        public IReceiptPrinter ReceiptPrinter { get; } = new Printer();

        public IDisposable AddButtonToPluginsMenu(string caption, Action<(IViewManager viewManager, IReceiptPrinter printer)> callback)
        {
            Buttons.Add(caption, callback);
            return Disposable.Create(() => Buttons.Remove(caption));
        }

        public IDisposable RegisterPaymentSystem(IPaymentProcessor paymentProcessor, bool showSeparateButton)
        {
            PaymentSystems.Add(paymentProcessor);
            return Disposable.Create(() => PaymentSystems.Remove(paymentProcessor));
        }

        public void Click(string caption, IViewManager viewManager) => Buttons[caption]((viewManager, ReceiptPrinter));

        public IPrinterQueueRef TryGetReceiptChequePrinter() => (Printer)ReceiptPrinter;

        public IPrinterQueueRef GetReportPrinter() => null;

        public void Print(IPrinterQueueRef printer, Document document)
        {
            var text = Render(document.Markup);
            Printed.Add(text);
            _output.WriteLine(text);
        }

        public HostTerminalSettings GetHostTerminalSettings() =>
            new HostTerminalSettings { Culture = CultureInfo.CurrentCulture, UICulture = CultureInfo.CurrentUICulture };

        /// <summary>The printer markup as plain text lines of a 40-character slip.</summary>
        public static string Render(XElement markup)
        {
            var text = new StringBuilder();
            foreach (var element in markup?.Elements() ?? Enumerable.Empty<XElement>())
                Render(element, text);
            return text.ToString();
        }

        private static void Render(XElement element, StringBuilder text)
        {
            const int width = 40;
            switch (element.Name.LocalName)
            {
                case "left": text.AppendLine(element.Value); break;
                case "center": text.AppendLine(element.Value.PadLeft((width + element.Value.Length) / 2)); break;
                case "line": text.AppendLine(new string('-', width)); break;
                case "pair":
                    var left = (string)element.Attribute("left");
                    var right = (string)element.Attribute("right");
                    text.AppendLine(left + " " + right.PadLeft(Math.Max(0, width - left.Length - 1)));
                    break;
                default:
                    foreach (var child in element.Elements())
                        Render(child, text);
                    break;
            }
        }

        private sealed class Printer : IReceiptPrinter, IPrinterQueueRef
        {
        }
    }

    public sealed class IntegrationService : IPluginIntegrationService
    {
        private readonly string _folder;

        public IntegrationService(string folder) => _folder = folder;

        public string GetDataStorageDirectoryPath() => _folder;
    }

    public sealed class NotificationService : INotificationService
    {
        private readonly Subject<(CultureInfo culture, CultureInfo uiCulture)> _cultureChanged =
            new Subject<(CultureInfo culture, CultureInfo uiCulture)>();

        public IObservable<(CultureInfo culture, CultureInfo uiCulture)> CurrentCultureChanged => _cultureChanged;

        public void ChangeCulture(CultureInfo culture) => _cultureChanged.OnNext((culture, culture));
    }

    public sealed class ViewManager : IViewManager
    {
        private readonly TextWriter _output;

        public ViewManager(TextWriter output) => _output = output;

        public List<string> ErrorPopups { get; } = new List<string>();

        public void ChangeProgressBarMessage(string message) => _output.WriteLine("[progress] " + message);

        public void ShowErrorPopup(string message)
        {
            ErrorPopups.Add(message);
            _output.WriteLine("[popup] " + message);
        }
    }

    public sealed class Order : IOrder
    {
        public Guid Id { get; set; } = Guid.NewGuid();
        public int Number { get; set; }
    }

    public sealed class PaymentDataContext : IPaymentDataContext
    {
        public string RollbackData { get; set; }
        public string CardNumber { get; private set; }
        public string CardType { get; private set; }

        public void SetRollbackData(string data) => RollbackData = data;
        public string GetRollbackData() => RollbackData;

        public void SetInfoForReports(string cardNumber, string cardType)
        {
            CardNumber = cardNumber;
            CardType = cardType;
        }
    }
}
