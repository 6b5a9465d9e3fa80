using System;
using Brarovo.Front.Api.RendaVik.Service.Storages;

namespace Brarovo.Front.Api.RendaVik.Interfaces
{
    /// <summary>
    /// Receipts and their payment transactions kept by the plug-in.
    /// </summary>
    internal interface IStorage
    {
        void SaveReceipt(Guid orderId, Guid transactionId, int orderNumber, decimal sum);
        void CloseTransactionById(Guid orderId, Guid transactionId);
        bool TryGetReceiptByOrderId(Guid orderId, out Receipt receipt);
    }
}
