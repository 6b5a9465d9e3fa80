/*
 * Menu actions for X and Z reports; each receives a view manager and a receipt printer as one
 * tuple.
 */
using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.RendaVik.Interfaces
{
    internal interface IButtonToPluginsMenu
    {
        void XReport((IViewManager viewManager, IReceiptPrinter receiptPrinter) tuple);
        void ZReport((IViewManager viewManager, IReceiptPrinter receiptPrinter) tuple);
    }
}
