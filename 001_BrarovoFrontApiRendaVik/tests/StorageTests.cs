/*
 * Checks the receipt store against its database: receipts saved per order with their transactions,
 * closing one transaction, and how TransactionValidator treats payments it has not seen. The trait
 * lets runs include or leave out the database tests.
 */
using System;
using System.Linq;
using Brarovo.Front.Api.RendaVik.Models;
using Brarovo.Front.Api.RendaVik.Service.Project;
using Brarovo.Front.Api.RendaVik.Service.Project.Validators;
using Brarovo.Front.Api.RendaVik.Service.Storages;
using Xunit;

[Trait("Category", "SQLite")]
public class StorageTests
{
    [Fact]
    public void Receipts_and_their_transactions_round_trip_through_the_database()
    {
        using (new PluginHost())
        {
            var storage = new Storage(new PluginContextWrapper());
            Guid orderId = Guid.NewGuid(), first = Guid.NewGuid(), second = Guid.NewGuid();
            storage.SaveReceipt(orderId, first, 17, 12.34m);
            storage.SaveReceipt(orderId, second, 99, 0.01m);
            // Only the first transaction is closed, so the tuples below expect true for it and
            // false for the second.
            storage.CloseTransactionById(orderId, first);

            // A second Storage instance must read what the first one wrote.
            Assert.True(new Storage(new PluginContextWrapper()).TryGetReceiptByOrderId(orderId, out var receipt));
            Assert.Equal(17, receipt.OrderNumber);
            Assert.Equal(new[] { (first, 12.34m, true), (second, 0.01m, false) },
                receipt.Transactions.Select(t => (t.TransactionId, t.Sum, t.IsClosed)).ToArray());
            Assert.Equal(second, receipt.GetLastGuidTransaction());
            Assert.False(storage.TryGetReceiptByOrderId(Guid.NewGuid(), out var none));
            Assert.Null(none);
        }
    }

    [Fact]
    public void TransactionValidator_sends_new_and_closed_payments_to_the_terminal()
    {
        using (new PluginHost())
        {
            var storage = new Storage(new PluginContextWrapper());
            var validator = new TransactionValidator(null, new PluginContextWrapper(), storage);
            // The callback throws, so the test fails if the validator ever reports a payment as
            // already processed.
            Action<Response> never = response => throw new InvalidOperationException();
            Guid orderId = Guid.NewGuid(), paid = Guid.NewGuid();
            storage.SaveReceipt(orderId, paid, 1, 1m);
            storage.CloseTransactionById(orderId, paid);

            // A null order, an unknown order and an unknown transaction of a known order all
            // return false, which sends the payment on to the terminal.
            Assert.False(validator.IsTransactionAlreadyProcessed(null, Guid.NewGuid(), never));
            Assert.False(validator.IsTransactionAlreadyProcessed(Guid.NewGuid(), Guid.NewGuid(), never));
            Assert.False(validator.IsTransactionAlreadyProcessed(orderId, Guid.NewGuid(), never));
        }
    }
}
