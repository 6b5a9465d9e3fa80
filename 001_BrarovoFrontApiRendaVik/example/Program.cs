/*
 * Runs a console loop that loads the payment plug-in into a host and turns typed commands into
 * calls on its first payment system, its buttons and the host's culture notification. Paid orders
 * are kept by order number, so a later retry or return reuses that order's Order, transaction id
 * and context. A failing command is reported and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Brarovo.Front.Api.Host;

/// <summary>
/// The host program's part: loads the plug-in assembly, creates its start class through the host's
/// plug-in interface and runs typed commands against it.
/// Usage: HostExample.exe [data folder] [plug-in assembly]
/// </summary>
internal static class Program
{
    /// <summary>
    /// Per-order state between commands: Context is filled by Pay and handed unchanged to
    /// ReturnPayment, which reads its rollback data.
    /// </summary>
    private sealed class Payment
    {
        public Order Order;
        public Guid TransactionId;
        public decimal Sum;
        public PaymentDataContext Context;
    }

    private static void Main(string[] args)
    {
        // Without arguments the data folder is HostExample under the temp folder and the plug-in
        // is looked for beside the executable.
        var data = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "HostExample");
        var plugin = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Brarovo.Front.Api.RendaVik.dll");
        var host = new FrontHost(data, Console.Out);
        var view = new ViewManager(Console.Out);
        var payments = new Dictionary<int, Payment>();
        Console.WriteLine("commands: pay <order> <sum> | retry <order> | return <order> <sum> | button <caption> | culture <name> | quit");
        // The plug-in is loaded only inside this block, and disposing what LoadPlugin returns ends
        // it before the last line runs.
        using (host.LoadPlugin(Assembly.LoadFrom(plugin)))
        {
            Console.WriteLine("buttons: " + string.Join(", ", host.Operations.Buttons.Keys) + "; payment systems: " + host.Operations.PaymentSystems.Count);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                // Splitting into at most two parts keeps spaces in the rest, so "button PeP
                // X-Report" yields the caption "PeP X-Report".
                var words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                var rest = words.Length > 1 ? words[1] : "";
                try
                {
                    switch (words[0])
                    {
                        case "pay":
                        case "retry":
                            var number = int.Parse(rest.Split(' ')[0]);
                            // "pay" always starts a new transaction id and context but keeps the
                            // order's Order, so its Id stays the same. "retry" of a known order
                            // sends the same id and context again. "retry 5 3.00" for an unknown
                            // order acts as "pay", while "retry 5" throws
                            // IndexOutOfRangeException. Sums use the invariant culture, so "12.50"
                            // always means twelve and a half.
                            if (words[0] == "pay" || !payments.ContainsKey(number))
                                payments[number] = new Payment
                                {
                                    Order = payments.TryGetValue(number, out var old) ? old.Order : new Order { Number = number },
                                    TransactionId = Guid.NewGuid(),
                                    Sum = decimal.Parse(rest.Split(' ')[1], CultureInfo.InvariantCulture),
                                    Context = new PaymentDataContext()
                                };
                            var p = payments[number];
                            // With no payment system registered, the index throws and the catch
                            // below reports it.
                            host.Operations.PaymentSystems[0].Pay(p.Sum, p.Order, null, p.TransactionId, null, null,
                                host.Operations, host.Operations.ReceiptPrinter, view, p.Context);
                            Console.WriteLine("paid: order {0}, {1:N2}, rollback data {2}, card {3} {4}", number, p.Sum,
                                p.Context.RollbackData, p.Context.CardType, p.Context.CardNumber);
                            break;
                        case "return":
                            // Returns need an order paid in this session, or the lookup throws
                            // KeyNotFoundException; the return gets a new transaction id and the
                            // sale's context.
                            var paid = payments[int.Parse(rest.Split(' ')[0])];
                            host.Operations.PaymentSystems[0].ReturnPayment(decimal.Parse(rest.Split(' ')[1], CultureInfo.InvariantCulture),
                                paid.Order.Id, Guid.Empty, Guid.NewGuid(), null, null, host.Operations.ReceiptPrinter, view, paid.Context);
                            Console.WriteLine("returned");
                            break;
                        case "button":
                            host.Operations.Click(rest, view);
                            break;
                        case "culture":
                            host.Notifications.ChangeCulture(new CultureInfo(rest));
                            Console.WriteLine("culture: " + CultureInfo.CurrentCulture.Name);
                            break;
                        default:
                            Console.WriteLine("unknown command");
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("{0}: {1}", ex.GetType().Name, ex.Message);
                }
            }
        }
        // Shows whether disposing the plug-in removed the buttons it had added.
        Console.WriteLine("buttons after dispose: " + host.Operations.Buttons.Count);
    }
}
