using System.Windows.Forms;

namespace Dravodor.PodgladPlikow.Controls
{
    /// <summary>
    /// Siatka listy plików.
    /// </summary>
    public class KDataGridView : DataGridView
    {
    }
}
