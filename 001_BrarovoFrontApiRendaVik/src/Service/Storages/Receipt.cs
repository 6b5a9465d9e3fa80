using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Newtonsoft.Json;

namespace Brarovo.Front.Api.RendaVik.Service.Storages
{
    internal class Receipt
    {
        /// <summary>
        /// Entity Framework needs this parameterless constructor to materialize rows.
        /// </summary>
        public Receipt() { }

        /// <summary>
        /// JSON deserialization goes through this constructor, which always adds one transaction
        /// built from transactionId and sum.
        /// </summary>
        [JsonConstructor]
        private Receipt(Guid orderId, Guid transactionId, int orderNumber, decimal sum)
        {
            OrderNumber = orderNumber;
            OrderId = orderId;
            Add(transactionId, sum);
        }

        [Key]
        public int Id { get; set; }

        /// <summary>
        /// Id заказа.
        /// </summary>
        [JsonProperty]
        public Guid OrderId { get; set; }

        /// <summary>
        /// Номер заказа.
        /// </summary>
        [JsonProperty]
        public int OrderNumber { get; set; }

        /// <summary>
        /// Список транзакций, связанных с чеком.
        /// </summary>
        [JsonProperty]
        public virtual List<Transaction> Transactions { get; set; }

        /// <summary>
        /// Создает экземпляр <see cref="Receipt"/>.
        /// </summary>
        /// <param name="orderId">Id заказа.</param>
        /// <param name="transactionId">Id транзакции.</param>
        /// <param name="orderNumber">Номер заказа.</param>
        /// <param name="sum">Сумма транзакции.</param>
        /// <returns>Новый чек.</returns>
        internal static Receipt Create(Guid orderId, Guid transactionId, int orderNumber, decimal sum)
        {
            // A new receipt always starts with exactly one transaction.
            return new Receipt(orderId, transactionId, orderNumber, sum);
        }

        /// <summary>
        /// Добавляет транзакцию.
        /// </summary>
        /// <param name="transactionId">Id транзакции.</param>
        /// <param name="sum">Сумма транзакции.</param>
        /// <returns>Чек с новой транзакцией.</returns>
        internal Receipt AddedTransaction(Guid transactionId, decimal sum)
        {
            // This changes the receipt in place and returns the same instance, not a copy.
            Add(transactionId, sum);
            return this;
        }

        /// <summary>
        /// Возвращает Id последней транзакции.
        /// </summary>
        internal Guid GetLastGuidTransaction()
        {
            // Returns Guid.Empty when the list is null or empty. "Last" is the one with the highest
            // Id, as the database returns the loaded transactions in no set order.
            return Transactions?.OrderBy(x => x.Id).LastOrDefault()?.TransactionId ?? Guid.Empty;
        }

        /// <summary>
        ///Закрывает транзакцию.
        /// </summary>
        /// <param name="transactionId">Id транзакции.</param>
        /// <returns>Возвращает false, если транзакция не найдена, иначе true.</returns>
        internal bool ClosedTransaction(Guid transactionId)
        {
            // If several transactions share the id, only the first one is closed.
            var transaction = Transactions?.FirstOrDefault(x => x.TransactionId == transactionId);

            if (transaction != null)
            {
                transaction.Closed();
                return true;
            }

            return false;
        }

        /// <summary>
        ///Проверяет закрыта ли последняя транзакция.
        /// </summary>
        internal bool LastTransactionIsClosed()
        {
            // Returns false when there are no transactions, not only when the last one is open.
            return Transactions?.OrderBy(x => x.Id).LastOrDefault()?.IsClosed == true;
        }

        /// <summary>
        /// Добавляет транзакцию в список.
        /// </summary>
        /// <param name="transactionId">Id транзакции. </param>
        /// <param name="sum">Сумма транзакции. </param>
        private void Add(Guid transactionId, decimal sum)
        {
            var transaction = Transaction.Create(transactionId, sum);

            // The list can be null on a receipt built outside Entity Framework, so it is created
            // on the first add.
            if(Transactions == null)
                Transactions = new List<Transaction> {transaction};
            else
            {
                Transactions.Add(transaction);
            }
        }
    }
}
