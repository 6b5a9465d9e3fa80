using Brarovo.Front.Api.UI;

namespace Brarovo.Front.Api.RendaVik.Interfaces
{
    /// <summary>
    /// Documents printed by the terminal itself.
    /// </summary>
    internal interface IPosBridgeDocumentOperation
    {
        /// <summary>
        /// Prints a copy of the last receipt; a failure is shown in an error popup.
        /// </summary>
        void PrintCopyDocument(IViewManager viewManager);
    }
}
