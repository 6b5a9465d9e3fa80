/*
 * Control shown instead of a preview. A centred label filling it says that files of the given
 * format cannot be shown here, and names the file and the button that opens it elsewhere. Wyczysc
 * empties the label.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.PodgladPlikow.Controls
{
    /// <summary>
    /// Zamiast podglądu: plików tego rodzaju (PDF i inne) nie da się tu pokazać.
    /// </summary>
    public class BrakPodgladu : UserControl, IKontrolkaPodgladuIntf
    {
        private readonly Label _komunikat = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public BrakPodgladu()
        {
            Controls.Add(_komunikat);
        }

        /// <summary>
        /// Exposes the label's text so tests can read the message.
        /// </summary>
        public string Komunikat => _komunikat.Text;

        public void Inicjalizuj(ParametryPodgladu parametryPodgladu)
        {
            _komunikat.Text = string.Format("Podgląd plików tego rodzaju ({0}) nie jest tu dostępny.\n" +
                "Plik {1} można otworzyć przyciskiem „Otwórz w programie zewnętrznym”.",
                parametryPodgladu.FormatDanych, parametryPodgladu.NazwaPliku);
        }

        public void Wyczysc()
        {
            _komunikat.Text = "";
        }
    }
}
