/*
 * Small fixed "please wait" window centred on screen with one centred label. It has no title-bar
 * buttons and no taskbar entry, so closing it is left to the code that shows it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.PodgladPlikow
{
    /// <summary>
    /// Okno "Proszę czekać" pokazywane, gdy lista plików się wczytuje.
    /// </summary>
    public class FormCzekaj : Form
    {
        public FormCzekaj()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(240, 60);
            Text = "Podgląd plików";
            Controls.Add(new Label { Text = "Proszę czekać...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }
}
