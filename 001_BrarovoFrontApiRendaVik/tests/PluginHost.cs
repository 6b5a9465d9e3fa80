using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Brarovo.Front.Api;
using Brarovo.Front.Api.Host;
using Brarovo.Front.Api.RendaVik;
using Brarovo.Front.Api.RendaVik.Properties;

/// <summary>
/// The plug-in as the host starts it, on a terminal of its own (a fresh journal, the card's full
/// funds). The database folder is one for the whole run, as the plug-in keeps it for the process.
/// </summary>
internal sealed class PluginHost : IDisposable
{
    private static readonly string DataFolder = Path.Combine(Path.GetTempPath(), "RendaVik.Tests", Guid.NewGuid().ToString("N"));
    private static readonly Random Random = new Random();

    private readonly StringWriter _log = new StringWriter();
    public readonly TextWriter Output;
    public readonly FrontHost Host;
    public readonly ViewManager View;
    public readonly IFrontPlugin Plugin;

    public PluginHost(Action<Settings> settings = null)
    {
        Settings.Default["Tid"] = "T" + Random.Next(10000000).ToString("D7");
        settings?.Invoke(Settings.Default);
        Output = TextWriter.Synchronized(_log);
        Host = new FrontHost(DataFolder, Output);
        View = new ViewManager(Output);
        Plugin = Host.LoadPlugin(typeof(RendaVikPlugin).Assembly);
        Host.Notifications.ChangeCulture(CultureInfo.InvariantCulture);
    }

    public IPaymentProcessor Processor => Host.Operations.PaymentSystems.Single();

    /// <summary>What the plug-in logged, printed and showed so far.</summary>
    public string Log => _log.ToString();

    public string LastPrinted => Host.Operations.Printed.Last();

    public PaymentDataContext Pay(Order order, decimal sum, Guid transactionId)
    {
        var context = new PaymentDataContext();
        Processor.Pay(sum, order, null, transactionId, null, null, Host.Operations, Host.Operations.ReceiptPrinter, View, context);
        return context;
    }

    public void Dispose()
    {
        Plugin.Dispose();
        Settings.Default.Reload();
    }
}
