/*
 * Runs payments, returns, reports and receipt copies through the plug-in and its terminal. Each
 * test checks the printed slip, the log, the error popups and whether the order's stored receipt
 * ends closed. Each test starts its own PluginHost and stops it when its using block ends.
 */
using System;
using System.Threading;
using Brarovo.Front.Api.Exceptions;
using Brarovo.Front.Api.Host;
using Brarovo.Front.Api.RendaVik.Service.Project;
using Brarovo.Front.Api.RendaVik.Service.Storages;
using Xunit;

[Trait("Category", "SQLite")]
public class TerminalTests
{
    /// <summary>
    /// True only when the order has a stored receipt whose last transaction is closed; an order
    /// never saved counts as open.
    /// </summary>
    private static bool IsClosed(Order order) =>
        new Storage(new PluginContextWrapper()).TryGetReceiptByOrderId(order.Id, out var receipt) && receipt.LastTransactionIsClosed();

    [Fact]
    public void Pay_charges_the_card_prints_its_slip_and_closes_the_receipt()
    {
        using (var host = new PluginHost())
        {
            var order = new Order { Number = 7 };
            var context = host.Pay(order, 12.50m, Guid.NewGuid());

            // RollbackData holds the sale's STAN as digits, and the same number must appear on the
            // slip's STAN line.
            Assert.Matches(@"^\d+$", context.RollbackData);
            Assert.Matches(@"STAN: +" + context.RollbackData + @"\r?\n", host.LastPrinted);
            Assert.Matches(@"KWOTA: +12\.50 zt", host.LastPrinted);
            Assert.Equal("VISA", context.CardType);
            Assert.Equal("************4242", context.CardNumber);
            Assert.Contains("[progress] Transakcja zaakceptowana", host.Log);
            Assert.True(IsClosed(order));
        }
    }

    [Fact]
    public void A_refused_card_fails_the_payment_with_the_terminal_message()
    {
        using (var host = new PluginHost())
        {
            var order = new Order { Number = 8 };
            // This amount is expected to be refused for insufficient funds, and the refusal leaves
            // the receipt open.
            var error = Assert.Throws<PaymentActionFailedException>(() => host.Pay(order, 5000m, Guid.NewGuid()));
            Assert.Equal("Insufficient funds", error.Message);
            Assert.False(IsClosed(order));
        }
    }

    [Fact]
    public void An_interrupted_payment_is_finished_from_the_terminal_without_a_second_charge()
    {
        using (var host = new PluginHost(s => s["PaymentWaitingTime"] = TimeSpan.FromSeconds(1)))
        {
            var order = new Order { Number = 9 };
            var transactionId = Guid.NewGuid();
            // With a one-second wait and this variable set to 4000, the test expects the first Pay
            // to stop waiting with the timeout message.
            Environment.SetEnvironmentVariable("POSBRIDGE_CARD_DELAY_MS", "4000");
            try
            {
                var late = Assert.Throws<PaymentActionFailedException>(() => host.Pay(order, 12.50m, transactionId));
                Assert.Equal("The terminal did not answer within 1 seconds.", late.Message);
                Assert.False(IsClosed(order));

                // The same transaction id, sent while the first operation is still running, is
                // refused as busy and not charged again.
                var busy = Assert.Throws<PaymentActionFailedException>(() => host.Pay(order, 12.50m, transactionId));
                Assert.Equal("The terminal is busy. Check the terminal and try again.", busy.Message);
            }
            finally
            {
                // Clearing the variable in finally keeps the delay away from later payments, even
                // when an assertion fails.
                Environment.SetEnvironmentVariable("POSBRIDGE_CARD_DELAY_MS", null);
            }
            // One second already waited plus 3.5 seconds passes the 4000 ms delay, so the first
            // operation has ended.
            Thread.Sleep(3500);

            // Paying again with the same id now completes, and the X-report shows sales of 12.5
            // once, so the card was charged a single time.
            var context = host.Pay(order, 12.50m, transactionId);
            Assert.Matches(@"^\d+$", context.RollbackData);
            Assert.True(IsClosed(order));
            host.Host.Operations.Click("PeP X-Report", host.View);
            Assert.Matches(@"Razem sprzedaż +12\.5\r?\n", host.LastPrinted);
        }
    }

    [Fact]
    public void ReturnPayment_reverses_the_saved_STAN_and_refuses_unreadable_rollback_data()
    {
        using (var host = new PluginHost())
        {
            var order = new Order { Number = 10 };
            var context = host.Pay(order, 10m, Guid.NewGuid());
            var saleStan = context.RollbackData;
            host.Processor.ReturnPayment(10m, order.Id, Guid.Empty, Guid.NewGuid(), null, null, host.Host.Operations.ReceiptPrinter, host.View, context);
            // The return replaces RollbackData with its own STAN.
            Assert.NotEqual(saleStan, context.RollbackData);
            Assert.Matches(@"KWOTA: +10\.00 zt", host.LastPrinted);
            Assert.True(IsClosed(order));

            // Text that is not a number cannot be read as a STAN, so the return is refused.
            context.RollbackData = "not a STAN";
            var error = Assert.Throws<PaymentActionFailedException>(() => host.Processor.ReturnPayment(10m, order.Id, Guid.Empty,
                Guid.NewGuid(), null, null, host.Host.Operations.ReceiptPrinter, host.View, context));
            Assert.StartsWith("The payment cannot be returned", error.Message);
        }
    }

    [Fact]
    public void X_and_Z_reports_print_the_card_totals_and_Z_closes_the_day()
    {
        using (var host = new PluginHost())
        {
            var returned = new Order { Number = 12 };
            host.Pay(new Order { Number = 11 }, 10m, Guid.NewGuid());
            var context = host.Pay(returned, 5m, Guid.NewGuid());
            // Sales of 10 and 5 with a return of 5 give sales 15, returns 5 and a closing balance
            // of 10.
            host.Processor.ReturnPayment(5m, returned.Id, Guid.Empty, Guid.NewGuid(), null, null, host.Host.Operations.ReceiptPrinter, host.View, context);

            foreach (var button in new[] { "PeP X-Report", "PeP Z-Report" })
            {
                host.Host.Operations.Click(button, host.View);
                Assert.Matches(@"VISA +15\.00\r?\n", host.LastPrinted);
                Assert.Matches(@"VISA +5\.00 zwroty\r?\n", host.LastPrinted);
                Assert.Matches(@"Razem sprzedaż +15\r?\n", host.LastPrinted);
                Assert.Matches(@"Razem zwroty +5\r?\n", host.LastPrinted);
                Assert.Matches(@"Saldo końcowe +10\r?\n", host.LastPrinted);
            }

            // Once the Z-report has closed the day, an X-report prints nothing.
            host.Host.Operations.Click("PeP X-Report", host.View);
            Assert.Equal("", host.LastPrinted);
        }
    }

    [Fact]
    public void The_receipt_copy_is_printed_by_the_terminal_or_an_error_popup_says_why_not()
    {
        using (var host = new PluginHost())
        {
            host.Host.Operations.Click("PeP Receipt Copy", host.View);
            // With no payment made yet, the copy fails and one error popup says why.
            Assert.StartsWith("The receipt copy cannot be printed.", Assert.Single(host.View.ErrorPopups));

            host.Pay(new Order { Number = 13 }, 3m, Guid.NewGuid());
            host.Host.Operations.Click("PeP Receipt Copy", host.View);
            // After a payment no second popup appears, and the log shows the copy call.
            Assert.Single(host.View.ErrorPopups);
            Assert.Contains("PayAppPrintReceiptCopy", host.Log);
        }
    }
}
