/*
 * Stores payment receipts keyed by order Id, each with its list of transactions, in the plugin
 * database. Each public method takes one shared lock and opens its own short-lived
 * PluginDbContext, so calls on a Storage instance run one at a time and no tracked entities
 * outlive a call. Saving appends a transaction to the order's receipt or creates that receipt.
 * Closing marks one transaction closed, and lookup returns a detached receipt with its
 * transactions.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Brarovo.Front.Api.RendaVik.Interfaces;
using Brarovo.Front.Api.RendaVik.Extension;

namespace Brarovo.Front.Api.RendaVik.Service.Storages
{
    internal sealed class Storage : IStorage
    {
        private readonly ILog _log;
        /// <summary>
        /// Serialises calls within this instance only; separate Storage objects or processes are
        /// not coordinated by it.
        /// </summary>
        private readonly object _lock;

        public Storage(IPluginContextWrapper pluginContext)
        {
            _log = pluginContext.Log;
            _lock = new object();
        }

        /// <summary>
        /// Сохраняет данные чека.
        /// </summary>
        /// <param name="orderId">Id заказа.</param>
        /// <param name="orderNumber">Номер заказа.</param>
        /// <param name="transactionId">Id транзакции.</param>
        /// <param name="sum">Сумма транзакции.</param>
        public void SaveReceipt(Guid orderId, Guid transactionId, int orderNumber, decimal sum)
        {
            lock (_lock)
            {
                _log.StartMethod("orderId is", orderId);
                using (var dbContext = new PluginDbContext())
                {
                    // Eager loading fills the transaction list before AddedTransaction appends to
                    // it.
                    var receipt = dbContext.Receipts
                        .Include(x => x.Transactions)
                        .FirstOrDefault(x => x.OrderId == orderId);

                    if (receipt != null)
                    {
                        receipt.AddedTransaction(transactionId, sum);
                    }
                    else
                    {
                        // The order number is written only when the receipt is first created;
                        // later calls for the same order ignore it.
                        receipt = Receipt.Create(orderId, transactionId, orderNumber, sum);
                        dbContext.Receipts.Add(receipt);
                    }

                    _log.DebugInfo("receipt", receipt);

                    dbContext.SaveChanges();

                    _log.FinishMethod();
                }
            }
        }

        /// <summary>
        /// Закрывает транзакцию.
        /// </summary>
        /// <param name="orderId">Id заказа.</param>
        /// <param name="transactionId">Id транзакции.</param>
        public void CloseTransactionById(Guid orderId, Guid transactionId)
        {
            lock (_lock)
            {
                _log.StartMethod();
                using (var dbContext = new PluginDbContext())
                {
                    // If no receipt exists for the order, or the transaction Id is not in it,
                    // nothing is marked and the caller is not told, because the returned bool is
                    // discarded.
                    dbContext.Receipts
                        .Include(x => x.Transactions)
                        .FirstOrDefault(x => x.OrderId == orderId)
                        ?.ClosedTransaction(transactionId);
                    dbContext.SaveChanges();

                    _log.FinishMethod("receipt IsClosed");
                }
            }
        }

        /// <summary>
        /// Получает чек по Id заказа.
        /// </summary>
        /// <param name="orderId">Id заказа.</param>
        /// <param name="receipt">Чек.</param>
        public bool TryGetReceiptByOrderId(Guid orderId, out Receipt receipt)
        {
            lock (_lock)
            {
                _log.StartMethod("orderId is", orderId);
                using (var dbContext = new PluginDbContext())
                {
                    // AsNoTracking returns a detached receipt, so changes the caller makes to it
                    // never reach the database.
                    receipt = dbContext.Receipts.AsNoTracking()
                        .Include(x => x.Transactions)
                        .FirstOrDefault(x => x.OrderId == orderId);

                    if (receipt == null)
                    {
                        _log.FinishMethod("Receipt not found for orderId", orderId);
                        return false;
                    }

                    _log.FinishMethod("receipt", receipt);
                    return true;
                }

            }
        }
    }
}
