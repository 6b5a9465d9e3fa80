/*
 * Shows a window that lists the files named in an XML string and previews the selected one. The
 * constructor deserializes the list and drops files whose extension is blocked. It numbers the
 * rest and binds them through a BindingSource to the grid. Changing the current row then sends
 * that file's ParametryPodgladu to the embedded preview control. Window position, size and
 * maximized state are read from the registry on Load and written back on FormClosing, but only
 * when the caller has set Rejestr_Klucz before the form loads. Files opened in an external program
 * are flagged so the form can warn about them when it closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.IO;
using System.Diagnostics;
using Dravodor.PodgladPlikow.XmlObjects;

namespace Dravodor.PodgladPlikow
{
    /// <summary>
    /// Okno do podglądu listy plików
    /// </summary>
    public partial class FormPodgladPlikow : Form
    {
        /// <summary>
        /// Rows bound to the grid. They are filled once in the constructor and scanned again on
        /// FormClosed for files that were opened externally.
        /// </summary>
        private ListaPlikow _ListaPlikow = new ListaPlikow();
        /// <summary>
        /// Lowercase extensions, each with its leading dot, that ZwrocRodzajPliku maps to the image
        /// format.
        /// </summary>
        private List<string> _RozszerzeniaRodzajuObraz;
        /// <summary>
        /// Wskazuje do jakiej gałęzi rejestru mają być zapisywane ustavienia okna
        /// </summary>
        public string Rejestr_Klucz;
        /// <summary>
        /// Subkey appended under Rejestr_Klucz. The window settings are kept there as one XML
        /// string under the value name Rejestr_NazwaWartosci.
        /// </summary>
        private const string Rejestr_KluczLokalny = "Dravodor.PodgladPlikow";
        private const string Rejestr_NazwaWartosci = "UstawieniaOkna";
        private FormCzekaj _FormCzekaj;
        /// <summary>
        /// Stays false until Load has run. This stops the CurrentChanged event raised while the
        /// constructor binds the list from loading a preview; Load then loads the first file
        /// itself.
        /// </summary>
        private bool _CzyOknoZaladowane;

        /// <summary>
        /// Tworzy formatkę Podgladu pliku
        /// </summary>
        /// <param name="listaPlikowXml"></param>
        public FormPodgladPlikow(string listaPlikowXml)
        {
            // The wait form is shown before InitializeComponent and the list loading, so it is
            // visible while the constructor works. Update paints it now because the message loop
            // is not running yet. It is closed in Shown, or at once when loading the list throws.
            _FormCzekaj = new FormCzekaj();
            _FormCzekaj.Show();
            _FormCzekaj.Update();

            System.Threading.Thread.Sleep(50);

            this.Icon = null;
            InitializeComponent();
            lbWersja.Text = "Podgląd Plikow v." + Uzytki.WersjaCom();

            this.Load += FormPodgladPlikow_Load;
            this.Shown += FormPodgladPlikow_Shown;
            this.FormClosing += FormPodgladPlikow_FormClosing;
            this.FormClosed += FormPodgladPlikow_FormClosed;

            try
            {
                // The image extension list must exist before the grid is filled, because
                // ZwrocRodzajPliku reads it for every entry.
                _RozszerzeniaRodzajuObraz = PrzygotujListeRozszerzenObrazow();
                SkonfigurujGridListaPlikow();
                WczytajListePlikowDoGrida(listaPlikowXml);
            }
            catch
            {
                _FormCzekaj.Close();
                throw;
            }
        }

        private void FormPodgladPlikow_Shown(object sender, EventArgs e)
        {
            // Closes the wait form once the main window has been shown.
            if (_FormCzekaj.Visible)
            {
                _FormCzekaj.Close();
            }
        }

        private void FormPodgladPlikow_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The preview is cleared first. A registry failure is only reported in a message box
            // and does not stop the window from closing.
            kontrolkaPodgladPlikow1.Wyczysc();

            try
            {
                ZapiszUstawieniaOknaWRejestrze();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Błąd przy zapisu ustawień do rejestru\n\n" + ex.ExtZwrocWyjatki(" ==> "), "Błąd");
            }
        }

        private void ZapiszUstawieniaOknaWRejestrze()
        {
            // Nothing is written when Rejestr_Klucz is blank by ExtIsNullOrWhitespace.
            if (CzyZapisywacIWczytywacOknaZRejestru())
            {
                String ustawienia = PrzygotujUstawieniaOknaDoZapisania();
                UzytkiRejestr.ZapiszDoRejestru(ZwrocKluczRejestru(), Rejestr_NazwaWartosci, ustawienia);
            }
        }

        private bool CzyZapisywacIWczytywacOknaZRejestru()
        {
            return !Rejestr_Klucz.ExtIsNullOrWhitespace();
        }

        private string ZwrocKluczRejestru()
        {
            // For example, a Rejestr_Klucz of Software\App gives the key
            // Software\App\Dravodor.PodgladPlikow.
            return Rejestr_Klucz + @"\" + Rejestr_KluczLokalny;
        }

        private String PrzygotujUstawieniaOknaDoZapisania()
        {
            // Starts from the stored XML so any parameters it already holds are kept; only the
            // window entries are replaced through Zmien.
            String ustawieniaOkna = UzytkiRejestr.WczytajZRejestru<String>(ZwrocKluczRejestru(), Rejestr_NazwaWartosci);
            Parametry parametry;

            if (ustawieniaOkna.ExtIsNullOrWhitespace() == false)
            {
                parametry = ustawieniaOkna.ExtXmlToObj<Parametry>();
            }
            else
            {
                parametry = new Parametry();
            }

            // Position and size are written only in the normal state. A maximized or minimized
            // window therefore keeps the last normal bounds already stored, and those are restored
            // on the next Load before maximizing again.
            if (this.WindowState == FormWindowState.Normal)
            {
                parametry.Zmien(Stale.Okno_X, this.Location.X.ToString());
                parametry.Zmien(Stale.Okno_Y, this.Location.Y.ToString());
                parametry.Zmien(Stale.OknoSzerokosc, this.Size.Width.ToString());
                parametry.Zmien(Stale.OknoWysokosc, this.Size.Height.ToString());
            }

            Boolean czyOknoZmaksymalizowane = (this.WindowState == FormWindowState.Maximized);
            // Stored as "1" or "0"; Load maximizes only on exactly "1".
            parametry.Zmien(Stale.OknoZmaksymalizowane, (czyOknoZmaksymalizowane ? 1 : 0).ToString());

            return parametry.ExtToXml(true, true, true);
        }

        private void FormPodgladPlikow_Load(object sender, EventArgs e)
        {
            try
            {
                // Any failure here, such as int.Parse meeting a stored value that is not a number,
                // is shown to the user and the form still opens.
                WczytajUstawieniaOknaZRejestru();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Błąd przy odczytywaniu ustawień z rejestru\n\n" + ex.ExtZwrocWyjatki(" ==> "), "Błąd");
            }

            // Set before WczytajPlik so that later row changes reload the preview. This first call
            // shows the current row, which binding made the first file, or shows the empty-state
            // title when the list is empty.
            _CzyOknoZaladowane = true;
            WczytajPlik();
        }

        private void WczytajUstawieniaOknaZRejestru()
        {
            if (CzyZapisywacIWczytywacOknaZRejestru())
            {
                String ustawieniaOkna = UzytkiRejestr.WczytajZRejestru<String>(ZwrocKluczRejestru(), Rejestr_NazwaWartosci);

                if (ustawieniaOkna.ExtIsNullOrWhitespace() == false)
                {
                    Parametry parametry = ustawieniaOkna.ExtXmlToObj<Parametry>();
                    // The presence of the width entry is taken as the sign that all four bounds
                    // were saved. X, Y and height are then parsed without further checks.
                    ParametryParametr parametrOkno = parametry.Parametr.FirstOrDefault(x => x.nazwa == Stale.OknoSzerokosc);

                    if (parametrOkno != null)
                    {
                        this.Location = new Point(
                                  int.Parse(parametry.ZwrocWartoscParametru(Stale.Okno_X)),
                                  int.Parse(parametry.ZwrocWartoscParametru(Stale.Okno_Y)));
                        this.Size = new Size(
                                  int.Parse(parametry.ZwrocWartoscParametru(Stale.OknoSzerokosc)),
                                  int.Parse(parametry.ZwrocWartoscParametru(Stale.OknoWysokosc)));
                    }

                    // Applied after Location and Size, so those become the restore bounds of the
                    // maximized window.
                    if (parametry.ZwrocWartoscParametru(Stale.OknoZmaksymalizowane) == "1")
                    {
                        this.WindowState = FormWindowState.Maximized;
                    }
                }
            }
        }

        private void FormPodgladPlikow_FormClosed(object sender, FormClosedEventArgs e)
        {
            // One warning is enough however many files were opened, so the loop breaks after the
            // first flagged row.
            foreach (Plik wiersz in _ListaPlikow)
            {
                if (wiersz.Parametry.CzyOtwartoWZewnetrznymProgramie)
                {
                    MessageBox.Show("Niektóre pliki były otwierane w zewnętrznej aplikacji i mogły pozostać otwarte.",
                        "Uwaga!",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    break;
                }
            }
        }

        private void SkonfigurujGridListaPlikow()
        {
            gvListaPlikow.AllowUserToResizeRows = false;
            gvListaPlikow.AllowUserToDeleteRows = false;
            gvListaPlikow.AllowUserToAddRows = false;
            // Subscribed before WczytajListePlikowDoGrida assigns the DataSource, so every later
            // change of the current row reaches WczytajPlik.
            bsListaPlikow.CurrentChanged += BsListaPlikow_CurrentChanged;
            // Columns come only from the designer and are bound by DataPropertyName to Plik
            // properties.
            gvListaPlikow.AutoGenerateColumns = false;
            gvListaPlikow.DataSource = bsListaPlikow;
        }

        private void BsListaPlikow_CurrentChanged(object sender, EventArgs e)
        {
            if (_CzyOknoZaladowane)
            {
                WczytajPlik();
            }
        }

        private void WczytajPlik()
        {
            // BiezacyPlik is null when the list is empty, and the preview control is then cleared.
            if (BiezacyPlik != null)
            {
                this.Text = String.Format("Podgląd pliku nr {0}: {1}", BiezacyPlik.Lp, BiezacyPlik.NazwaPliku);
                kontrolkaPodgladPlikow1.Inicjalizuj(BiezacyPlik.Parametry);
            }
            else
            {
                kontrolkaPodgladPlikow1.Inicjalizuj(null);
                this.Text = "Nie wybrano pliku do podglądu";
            }
        }

        private Plik BiezacyPlik
        {
            // The binding source's Current cast to Plik; it is null when there are no rows.
            get { return (Plik)bsListaPlikow.Current; }
        }
        
        private void WczytajListePlikowDoGrida(string listaPlikowXml)
        {
            // A blank string, a null result from Deserialize or a null File array all leave the
            // list empty. It is still bound below, so the grid simply shows no rows.
            if (!string.IsNullOrWhiteSpace(listaPlikowXml))
            {
                Files files = Files.Deserialize(listaPlikowXml);

                if (files != null)
                {
                    if (files.File != null)
                    {
                        int lpPoprawnegoPliku = 0;
                        int liczbaPominietychPlikow = 0;

                        foreach (string nazwa in files.File)
                        {
                            // pomijanie zabronionych rozszerzeń
                            ParametryPodgladu parametry = ZwrocParametryPodgladu(nazwa);

                            // The lowercased extension of the file name is checked against
                            // Stale.RozszerzeniaZablokowane. For example, a path ending in
                            // Raport.PDF gives NazwaPliku Raport.PDF and the extension .pdf.
                            if (Stale.RozszerzeniaZablokowane.Contains(Path.GetExtension(parametry.NazwaPliku).ToLower()))
                            {
                                liczbaPominietychPlikow++;
                            }
                            else
                            {
                                // Lp counts only accepted files, so the numbers have no gaps. With
                                // three entries where the second is blocked, the kept ones get Lp
                                // 1 and 2.
                                lpPoprawnegoPliku++;
                                _ListaPlikow.Add(new Plik()
                                    {
                                        Lp = lpPoprawnegoPliku,
                                        NazwaPliku = parametry.NazwaPliku,
                                        RodzajPliku = ZwrocRodzajPlikuTekst(parametry.FormatDanych),
                                        Parametry = parametry
                                    });
                            }
                        }

                        if (liczbaPominietychPlikow > 0)
                        {
                            // A single summary message covers all skipped files. It is shown while
                            // the wait form is still open.
                            MessageBox.Show(string.Format("Pominięto niektóre pliki ze względu na zabronione rozszerzenia.\nLiczba pominiętych plików: {0}",
                                liczbaPominietychPlikow), "Uwaga");
                        }
                    }
                }
            }

            bsListaPlikow.DataSource = _ListaPlikow;
        }

        private ParametryPodgladu ZwrocParametryPodgladu(string f)
        {
            // The full path goes to SciezkaDoPliku for opening externally. NazwaPliku is only the
            // last path segment, shown in the grid and the window title.
            return new ParametryPodgladu()
            {
                SciezkaDoPliku = f,
                NazwaPliku = Path.GetFileName(f),
                FormatDanych = ZwrocRodzajPliku(f),
                ZablokowaneRozszerzenia = ""
            };
        }

        private string ZwrocRodzajPlikuTekst(FormatDanychEnum format)
        {
            return format.ToString();
        }

        private FormatDanychEnum ZwrocRodzajPliku(string nazwaPliku)
        {
            // Case is folded first, so Skan.JPG and skan.jpg both give .jpg and map to Obraz. Any
            // extension that is neither .pdf nor in the image list yields Inny.
            String rozszerzenie = Path.GetExtension(nazwaPliku).ToLower();

            if (rozszerzenie == ".pdf")
            {
                return FormatDanychEnum.PDF;
            }
            else if (_RozszerzeniaRodzajuObraz.Contains(rozszerzenie))
            {
                return FormatDanychEnum.Obraz;
            }
            else
            {
                return FormatDanychEnum.Inny;
            }
        }

        private void btZamknij_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private List<string> PrzygotujListeRozszerzenObrazow()
        {
            return new List<String>()
            {
                ".jpeg", ".jpg", ".wmf", ".ico", ".gif", ".png", ".svg", ".bmp"
            };
        }

        private void btOtworzWZewnetrznymProgramie_Click(object sender, EventArgs e)
        {
            if (BiezacyPlik != null)
            {
                Process.Start(BiezacyPlik.Parametry.SciezkaDoPliku);
                // The flag is set only after Process.Start returns, and FormClosed reads it to
                // decide whether to warn.
                BiezacyPlik.Parametry.CzyOtwartoWZewnetrznymProgramie = true;
            }
        }
    }
}
