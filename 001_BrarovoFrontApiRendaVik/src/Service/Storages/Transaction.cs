/*
 * Stores one payment attempt belonging to a receipt. The database mapping stores Sum in the Amount
 * column and links each row to its Receipt through ReceiptId. Json.NET writes the three
 * JsonProperty fields and rebuilds them through the private constructor.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace Brarovo.Front.Api.RendaVik.Service.Storages
{
    internal class Transaction
    {
        [Key]
        public int Id { get; set; }
        [JsonProperty(nameof(TransactionId))]
        public Guid TransactionId { get; set; }
        [JsonProperty(nameof(Sum))]
        [Column("Amount")]
        public decimal Sum { get; set; }
        [JsonProperty(nameof(IsClosed))]
        public bool IsClosed { get; set; }
        public int ReceiptId { get; set; }
        [ForeignKey(nameof(ReceiptId))]
        public virtual Receipt Receipt { get; set; }

        public Transaction()
        {

        }

        /// <summary>
        /// Json.NET matches constructor parameters to JSON names without regard to case; a
        /// transaction created here always starts open.
        /// </summary>
        [JsonConstructor]
        private Transaction(Guid transactionId, decimal sum)
        {
            TransactionId = transactionId;
            IsClosed = false;
            Sum = sum;
        }

        internal static Transaction Create(Guid transactionId, decimal sum)
        {
            return new Transaction(transactionId, sum);
        }
        /// <summary>
        /// Sets IsClosed on this instance and returns it for chaining; nothing here reopens a
        /// transaction.
        /// </summary>
        internal Transaction Closed()
        {
            IsClosed = true;            
            return this;
        }
    }
}
