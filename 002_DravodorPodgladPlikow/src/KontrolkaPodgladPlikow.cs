/*
 * Hosts one format-specific preview control, created by FabrykaPodgladow for the FormatDanych of
 * the parameters it receives and docked to fill this control. Inicjalizuj reuses the hosted
 * control while the format stays the same and replaces it when the format changes. Null parameters
 * remove and dispose it, just as Wyczysc does.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Dravodor.PodgladPlikow.Controls;

namespace Dravodor.PodgladPlikow
{
    /// <summary>
    /// Kontrolka odpowiadająca za podgląd pliku na bazie otrzymanych parametrów
    /// </summary>
    public partial class KontrolkaPodgladPlikow : UserControl
    {
        /// <summary>
        /// Format of the hosted preview; it has meaning only while _KontrolkaPodgladu is not null.
        /// </summary>
        private FormatDanychEnum _FormatDanych;
        private IKontrolkaPodgladuIntf _KontrolkaPodgladu;

        /// <summary>
        /// Tworzy kontrolkę podglądu plików
        /// </summary>
        public KontrolkaPodgladPlikow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Inicjalizuje kontrolkę w oparciu o przekazane parametry
        /// </summary>
        /// <param name="parametryPodgladu"></param>
        public void Inicjalizuj(ParametryPodgladu parametryPodgladu)
        {
            if (!Uzytki.DesignMode)
            {
                if (parametryPodgladu != null)
                {
                    UtworzIInicjalizujKontrolkeWgParametrow(parametryPodgladu);
                }
                else
                {
                    Wyczysc();
                }
            }
        }

        private void UtworzIInicjalizujKontrolkeWgParametrow(ParametryPodgladu parametryPodgladu)
        {
            // For example, a PDF followed by another PDF only reinitializes the existing control,
            // while a PDF followed by Obraz disposes it and creates a new one.
            if (_KontrolkaPodgladu == null || _FormatDanych != parametryPodgladu.FormatDanych)
            {
                _FormatDanych = parametryPodgladu.FormatDanych;

                if (_KontrolkaPodgladu != null)
                {
                    // The old control is detached from Controls before it is cleared and disposed.
                    this.Controls.Remove((Control)_KontrolkaPodgladu);
                    _KontrolkaPodgladu.Wyczysc();
                    _KontrolkaPodgladu.Dispose();
                }

                _KontrolkaPodgladu = FabrykaPodgladow.ZwrocPodglad(_FormatDanych);

                this.Controls.Add((Control)_KontrolkaPodgladu);
                ((Control)_KontrolkaPodgladu).Dock = DockStyle.Fill;
            }

            // Runs in both branches, so a reused control still receives the new file's parameters.
            _KontrolkaPodgladu.Inicjalizuj(parametryPodgladu);
        }

        /// <summary>
        /// Czyści zawartość kontrolki
        /// </summary>
        public void Wyczysc()
        {
            //wyczyszczenie
            if (_KontrolkaPodgladu != null)
            {
                _KontrolkaPodgladu.Wyczysc();

                this.Controls.Remove((Control)_KontrolkaPodgladu);
                _KontrolkaPodgladu.Dispose();
                // Set to null so that the next Inicjalizuj creates a fresh control instead of
                // using a disposed one.
                _KontrolkaPodgladu = null;
            }
        }
    }
}
