using System;
using Brarovo.Front.Api.RendaVik.Models;

namespace Brarovo.Front.Api.RendaVik.Interfaces
{
    /// <summary>
    /// Tells whether a payment was already completed on the terminal; if so, action finishes it.
    /// </summary>
    internal interface ITransactionValidator
    {
        bool IsTransactionAlreadyProcessed(Guid? orderId, Guid transactionId, Action<Response> action);
    }
}
