using Brarovo.Front.Api.RendaVik.Models;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.RendaVik.Interfaces
{
    /// <summary>
    ///  Предоставляет доступ к операциям с терминалом, таким как отчеты.
    /// </summary>
    internal interface IPosBridgeReportOperation
    {
        Response DoXReport(IViewManager viewManager);
        /// <summary>
        /// Besides printing, this closes the terminal day and returns the end-of-day response.
        /// </summary>
        Response DoZReport(IViewManager viewManager);
        /// <summary>
        /// Needs no view manager.
        /// </summary>
        Response LastTrxPosReportRequest();
    }
}
