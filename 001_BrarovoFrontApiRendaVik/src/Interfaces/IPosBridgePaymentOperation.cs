using System;
using Brarovo.Front.Api.RendaVik.Models;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.RendaVik.Interfaces
{
    /// <summary>
    ///  Предоставляет доступ к операциям с терминалом, таким как sell, return.
    /// </summary>
    internal interface IPosBridgePaymentOperation
    {
        Response Reversal(decimal sum, uint stan, IViewManager viewManager);
        /// <summary>
        /// sum is in currency units and converted to cents. cb_amount is sent to the terminal as
        /// given.
        /// </summary>
        Response Sell(decimal sum, IViewManager viewManager, Guid transactionId, uint cb_amount = 0, string payment_title = null);
    }
}
