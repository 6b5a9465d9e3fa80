/*
 * Reverses an earlier card payment through the terminal. The reversal is located by the STAN that
 * DoEndTransaction saved as the context's rollback data during the sale. The method follows the
 * same save, call and close sequence as Pay and goes through the same duplicate check. It differs
 * in that the order id may be absent and the terminal call uses the STAN instead of the
 * transaction id.
 */
using System;
using Brarovo.Front.Api.Data.Orders;
using Brarovo.Front.Api.Data.Organization;
using Brarovo.Front.Api.Data.Payments;
using Brarovo.Front.Api.Data.Security;
using Brarovo.Front.Api.Exceptions;
using Brarovo.Front.Api.RendaVik.Extension;
using Brarovo.Front.Api.RendaVik.Models;
using Brarovo.Front.Api.RendaVik.Resources;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.RendaVik.Service.PaymentProcessors
{
    internal sealed partial class PaymentProcessor
    {
        public void ReturnPayment(decimal sum, Guid? orderId, Guid paymentTypeId, Guid transactionId,
            IPointOfSale pointOfSale,
            IUser cashier, IReceiptPrinter printer, IViewManager viewManager, IPaymentDataContext context)
        {
            _log.StartMethod($"sum :{sum}. order.id :{orderId}. transactionId: {transactionId}");
            var rollbackData = context.GetRollbackData();
            _log.DebugInfo($"rollbackData is {rollbackData}");
            // The rollback data must parse as a uint, such as "123456". Null, empty, negative or
            // non-numeric text, or a value above uint.MaxValue, throws here before anything is
            // stored or sent.
            if (!uint.TryParse(rollbackData, out var stan))
            {
                _log.DebugError("TryParse is error");
                throw new PaymentActionFailedException(Language.ErrorDoReturnPaymentTransaction);
            }
            if (_transactionValidator.IsTransactionAlreadyProcessed(orderId, transactionId, response => DoEndTransaction(context, response)))
            {
                _log.FinishMethod();
                return;
            }
            
            // A null orderId is replaced in the local variable by a new Guid. The same id
            // therefore reaches CloseTransactionById, which is why orderId.Value below cannot
            // fail. The receipt number is stored as 0 because no order is available.
            _storage.SaveReceipt(orderId??=Guid.NewGuid(), transactionId, 0, sum);
            // The reversal is addressed by the stored STAN. The transactionId is used only for the
            // local receipt record.
            var response = _posBridgePayment.Reversal(sum, stan, viewManager);
            
            if (response.IsNotSuccess)
            {
                _log.DebugError("Error pay " + response.Error);
                throw new PaymentActionFailedException(response.Error);
            }
            // The record is reached only after the terminal reports success. A failed reversal
            // leaves it open, exactly as in Pay.
            _storage.CloseTransactionById(orderId.Value, transactionId);
            DoEndTransaction(context, response);
            _log.FinishMethod();
        }
    }
}
