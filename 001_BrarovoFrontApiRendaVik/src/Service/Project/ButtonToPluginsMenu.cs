/*
 * Routes the plugin menu's X and Z report buttons to the injected report operation. Each handler
 * receives a view manager and receipt printer pair, passes just the view manager to DoXReport or
 * DoZReport, and returns nothing.
 */
using Brarovo.Front.Api.RendaVik.Interfaces;
using Brarovo.Front.Api.RendaVik.Models;
using Brarovo.Front.Api.RendaVik.Resources;
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.RendaVik.Service.Project
{
    internal sealed class ButtonToPluginsMenu : IButtonToPluginsMenu
    {
        private readonly IPosBridgeReportOperation _posBridgeReport;

        public ButtonToPluginsMenu(IPosBridgeReportOperation posBridgeReport)
        {
            _posBridgeReport = posBridgeReport;
        }

        public void XReport((IViewManager viewManager, IReceiptPrinter receiptPrinter) tuple)
        {
            _posBridgeReport.DoXReport(tuple.viewManager);
        }

        public void ZReport((IViewManager viewManager, IReceiptPrinter receiptPrinter) tuple)
        {
            _posBridgeReport.DoZReport(tuple.viewManager);
        }
    }
}
