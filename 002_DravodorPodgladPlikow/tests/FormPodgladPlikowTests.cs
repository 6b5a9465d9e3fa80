/*
 * Drives the file preview dialog through Okno. It checks the numbered file list and the fitting,
 * zooming, rotating and dragging of pictures. It also checks the message for files without a
 * preview, the warning on close after an external program ran, and window bounds kept in the
 * registry. Message boxes are checked only by their captions.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dravodor.PodgladPlikow;
using Dravodor.PodgladPlikow.Controls;
using DevExpress.XtraEditors;
using Microsoft.Win32;
using Xunit;

public class FormPodgladPlikowTests
{
    /// <summary>One side fills the panel, the other fits in it, with the picture's 2:1 proportions.</summary>
    private static void Dopasowany(Control obraz, Control panel)
    {
        // One side equals the panel's and the other fits: a 2000×1000 picture in an 800×600 panel
        // becomes 800×400.
        Assert.True(obraz.Width == panel.Width ? obraz.Height <= panel.Height : obraz.Height == panel.Height && obraz.Width <= panel.Width);
        // Two pixels either way allow for rounding of the scaled side.
        Assert.InRange(obraz.Width, obraz.Height * 2 - 2, obraz.Height * 2 + 2);
        // The picture is centred horizontally, or at 0 when as wide as the panel.
        Assert.Equal(Math.Max(0, (panel.Width - obraz.Width) / 2), obraz.Left);
    }

    /// <summary>Presses the left button at a point of the screen over the control and moves the mouse three steps of (-10, -5) from it.</summary>
    private static void Przeciagnij(Control gdzie, Point ekran)
    {
        // Step 0 presses the button and steps 1 to 3 move, so the mouse ends 30 pixels left of and
        // 15 above the press.
        for (var i = 0; i <= 3; i++)
        {
            var punkt = gdzie.PointToClient(new Point(ekran.X - 10 * i, ekran.Y - 5 * i));
            // The protected handlers are called by reflection with points converted to the
            // control's client area, so the panel and the picture get the same screen path.
            typeof(Control).GetMethod(i == 0 ? "OnMouseDown" : "OnMouseMove", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(gdzie, new object[] { new MouseEventArgs(MouseButtons.Left, 1, punkt.X, punkt.Y, 0) });
        }
    }

    [Fact]
    public void The_list_skips_blocked_extensions_and_numbers_the_rest_without_gaps()
    {
        using (var okno = new Okno())
        {
            okno.Otworz(null, okno.Plik("a.png", 10, 10), okno.Plik("b.EXE"), okno.Plik("c.pdf"), okno.Plik("d.txt"));
            var wiersze = okno.Kontrolka<KDataGridView>().Rows.Cast<DataGridViewRow>()
                .Select(r => string.Join(" ", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();

            // b.EXE is left out despite its upper-case extension, and the numbers stay 1 to 3
            // without a gap.
            Assert.Equal(new[] { "1 Obraz a.png", "2 PDF c.pdf", "3 Inny d.txt" }, wiersze);
            Assert.Equal(new[] { "Uwaga" }, okno.Komunikaty);
            Assert.Equal("Podgląd pliku nr 1: a.png", okno.Form.Text);
        }
    }

    [Fact]
    public void A_picture_is_fitted_when_larger_and_the_bar_rotates_fits_and_shows_it_at_100_percent()
    {
        using (var okno = new Okno())
        {
            okno.Otworz(null, okno.Plik("duzy.png", 2000, 1000));
            var obraz = okno.Kontrolka<PictureEdit>();
            var panel = obraz.Parent;
            Dopasowany(obraz, panel);

            // At 100% the control takes the picture's own size. Turning by 90° swaps the width and
            // height of both the control and the image, and 180° keeps them.
            okno.Kliknij("Rozmiar 100%");
            Assert.Equal(new Size(2000, 1000), obraz.Size);
            okno.Kliknij("Obróć w prawo");
            Assert.Equal(new Size(1000, 2000), obraz.Size);
            Assert.Equal(1000, obraz.Image.Width);
            okno.Kliknij("Obróć w lewo");
            Assert.Equal(new Size(2000, 1000), obraz.Size);
            okno.Kliknij("Obróć o 180°");
            Assert.Equal(new Size(2000, 1000), obraz.Size);
            okno.Kliknij("Dopasuj");
            Dopasowany(obraz, panel);
        }
    }

    [Fact]
    public void A_missing_picture_is_reported_and_the_bar_leaves_the_empty_preview_alone()
    {
        using (var okno = new Okno())
        {
            var brak = okno.Plik("brak.png", 10, 10);
            File.Delete(brak);
            okno.Otworz(null, brak);
            // A missing file shows one message box with an empty caption, and the bar buttons then
            // leave the preview without an image.
            Assert.Equal(new[] { "" }, okno.Komunikaty);

            foreach (var przycisk in new[] { "Obróć w prawo", "Obróć w lewo", "Obróć o 180°", "Rozmiar 100%" })
                okno.Kliknij(przycisk);
            Assert.Null(okno.Kontrolka<PictureEdit>().Image);
        }
    }

    [Fact]
    public void A_scrolled_picture_is_dragged_by_the_distance_moved_and_stays_in_line_with_the_scroll_bars()
    {
        using (var okno = new Okno())
        {
            okno.Otworz(null, okno.Plik("duzy.png", 2000, 1000));
            okno.Kliknij("Rozmiar 100%");
            var obraz = okno.Kontrolka<PictureEdit>();
            var panel = (Panel)obraz.Parent;
            // AutoScrollPosition is set with positive values and read back negated, so przed.X -
            // 30 below means 30 pixels further right: the picture follows the mouse left and up.
            panel.AutoScrollPosition = new Point(300, 200);

            // Dragging must work the same whether it starts on the panel or on the picture.
            foreach (Control gdzie in new Control[] { panel, obraz })
            {
                var przed = panel.AutoScrollPosition;
                Przeciagnij(gdzie, panel.PointToScreen(new Point(400, 100)));
                Assert.Equal(new Point(przed.X - 30, przed.Y - 15), panel.AutoScrollPosition);
            }

            // After a resize the picture's Left must still match the horizontal scroll offset.
            okno.Form.Width += 40;
            Application.DoEvents();
            Assert.Equal(panel.AutoScrollPosition.X, obraz.Left);
        }
    }

    [Fact]
    public void A_small_picture_stays_at_100_percent_centred_and_zoom_keeps_within_its_bounds()
    {
        using (var okno = new Okno())
        {
            okno.Otworz(null, okno.Plik("maly.png", 100, 80));
            var obraz = okno.Kontrolka<PictureEdit>();
            var panel = obraz.Parent;
            // A picture smaller than the panel is not enlarged and is centred.
            Assert.Equal(new Size(100, 80), obraz.Size);
            Assert.Equal((panel.Width - 100) / 2, obraz.Left);

            var podglad = okno.Kontrolka<PodgladJpeg2>();
            podglad.ZoomIn();
            // Each zoom step scales by 1.25, so 100×80 becomes 125×100.
            Assert.Equal(new Size(125, 100), obraz.Size);
            for (var i = 0; i < 30; i++)
                podglad.ZoomIn();
            // Zooming in stops once one side reaches five times the panel, less than one step past
            // it; zooming out stops at a fifth in the same way.
            Assert.True(obraz.Width >= panel.Width * 5 || obraz.Height >= panel.Height * 5);
            Assert.True(obraz.Width < panel.Width * 5 * 1.25 && obraz.Height < panel.Height * 5 * 1.25);
            for (var i = 0; i < 60; i++)
                podglad.ZoomOut();
            Assert.True(obraz.Width <= panel.Width / 5 || obraz.Height <= panel.Height / 5);
            Assert.True(obraz.Width > panel.Width / 5 / 1.25 - 1 && obraz.Height > panel.Height / 5 / 1.25 - 1);
        }
    }

    [Fact]
    public void PDF_and_other_files_are_shown_without_a_preview()
    {
        using (var okno = new Okno())
        {
            okno.Otworz(null, okno.Plik("c.pdf"), okno.Plik("d.txt"));
            Assert.Null(okno.Kontrolka<PodgladJpeg2>());
            Assert.Contains("(PDF)", okno.Kontrolka<BrakPodgladu>().Komunikat);
            Assert.Contains("Otwórz w programie zewnętrznym", okno.Kontrolka<BrakPodgladu>().Komunikat);

            var siatka = okno.Kontrolka<KDataGridView>();
            // Selecting the second row switches the message to that file's kind and name.
            siatka.CurrentCell = siatka.Rows[1].Cells[0];
            Assert.Contains("(Inny) nie jest tu dostępny.\nPlik d.txt", okno.Kontrolka<BrakPodgladu>().Komunikat);
        }
    }

    [Fact]
    public void A_file_opened_in_an_external_program_is_warned_of_on_close()
    {
        using (var okno = new Okno())
        {
            var skrypt = okno.Plik("skrypt.sh");
            var slad = skrypt + ".uruchomiony";
            // The script only creates a marker file, so the marker proves that the button started
            // it; chmod makes the script runnable, which needs a Unix-like system.
            File.WriteAllText(skrypt, "#!/bin/sh\ntouch '" + slad + "'\n");
            Process.Start("chmod", "+x " + skrypt).WaitForExit();

            // Closing without using the button shows no warning.
            okno.Otworz(null, skrypt).Close();
            Assert.Empty(okno.Komunikaty);

            ((Button)okno.Otworz(null, skrypt).Controls.Find("btOtworzWZewnetrznymProgramie", true).Single()).PerformClick();
            // Waits up to five seconds, in 100 ms steps, for the marker.
            for (var i = 0; i < 50 && !File.Exists(slad); i++)
                System.Threading.Thread.Sleep(100);
            Assert.True(File.Exists(slad));
            okno.Form.Close();
            Assert.Equal(new[] { "Uwaga!" }, okno.Komunikaty);
        }
    }

    [Fact]
    public void The_window_bounds_are_saved_to_the_callers_registry_key_and_restored()
    {
        // A fresh key per run keeps runs apart; the finally block deletes its tree, and false
        // keeps a missing key from throwing.
        var klucz = @"Software\Dravodor.PodgladPlikow.Tests\" + Guid.NewGuid().ToString("N");
        try
        {
            using (var okno = new Okno())
            {
                var plik = okno.Plik("c.pdf");
                okno.Otworz(klucz, plik).Bounds = new Rectangle(30, 40, 700, 500);
                okno.Form.Close();
                // Reopening with the same key must restore the bounds saved when the form closed.
                Assert.Equal(new Rectangle(30, 40, 700, 500), okno.Otworz(klucz, plik).Bounds);

            }
        }
        finally
        {
            Registry.CurrentUser.DeleteSubKeyTree(klucz, false);
        }
    }
}
