using System;
using Brarovo.Front.Api.RendaVik.Extension;
using Brarovo.Front.Api.RendaVik.Interfaces;
using Brarovo.Front.Api.RendaVik.Resources;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.RendaVik.Service.PosApi
{
	internal sealed class PosBridgeDocumentOperation : PosBridgeBase, IPosBridgeDocumentOperation
	{
		public PosBridgeDocumentOperation(IServiceProvider serviceProvider) : base(serviceProvider)
		{
		}

		/// <summary>
		/// Blocks the calling thread on Result until the bridge answers or PaymentWaitingTime
		/// elapses. Exceptions other than TimeoutException surface wrapped in an
		/// AggregateException.
		/// </summary>
		public void PrintCopyDocument(IViewManager viewManager)
		{
			_log.StartMethod($"{nameof(PosBridgeApi)}.{nameof(PosBridgeApi.PayAppPrintReceiptCopy)}");
			var result = DoOperation(PosBridgeApi.PayAppPrintReceiptCopy, viewManager).Result;
			if (result.IsNotSuccess)
			{
				var error = string.Join("\n", 
										Language.CopyCannotBePrinted,
			                    		result.Error);
				viewManager.ShowErrorPopup(error);
			}
			_log.FinishMethod();
		}
	}
}
