/*
 * Opens the preview dialog the way a calling program does, from an XML list of paths to files made
 * in a unique temporary folder. Dispose deletes that folder. A timer closes message boxes as they
 * appear and keeps their captions, so a modal box cannot hold up a test. Kontrolka and Kliknij
 * find controls and bar buttons in the open form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dravodor.PodgladPlikow;

/// <summary>
/// The dialog as a calling program opens it, with files made for the test; message boxes it shows
/// are closed and their captions kept.
/// </summary>
internal sealed class Okno : IDisposable
{
    private readonly string _katalog = Path.Combine(Path.GetTempPath(), "PodgladPlikow.Tests", Guid.NewGuid().ToString("N"));
    public readonly List<string> Komunikaty = new List<string>();
    public FormPodgladPlikow Form;

    private readonly Timer _timer = new Timer { Interval = 100 };

    public Okno()
    {
        Directory.CreateDirectory(_katalog);
        // The timer ticks on the UI thread, also while a modal box runs its own message loop, and
        // closes every open form whose type name contains "MessageBox".
        _timer.Tick += (s, e) =>
        {
            foreach (var komunikat in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
            {
                Komunikaty.Add(komunikat.Text);
                komunikat.Close();
            }
        };
        _timer.Start();
    }

    public string Plik(string nazwa, int szerokosc = 0, int wysokosc = 0)
    {
        var sciezka = Path.Combine(_katalog, nazwa);
        // A width above zero writes a blank PNG of that size; otherwise the file gets the same
        // short text whatever its extension, so such files differ only by name.
        if (szerokosc > 0)
            using (var obraz = new Bitmap(szerokosc, wysokosc))
                obraz.Save(sciezka, ImageFormat.Png);
        else
            File.WriteAllText(sciezka, "%PDF-1.4");
        return sciezka;
    }

    public FormPodgladPlikow Otworz(string rejestrKlucz, params string[] pliki)
    {
        var xml = "<Files>" + string.Concat(pliki.Select(p => "<File>" + p + "</File>")) + "</Files>";
        Form = new FormPodgladPlikow(xml) { Rejestr_Klucz = rejestrKlucz };
        Form.Show();
        // DoEvents lets the form finish loading before the test looks at it.
        Application.DoEvents();
        return Form;
    }

    public T Kontrolka<T>(Control w = null) where T : Control
    {
        // Searches depth first and returns the first match in Controls order, or null when nothing
        // matches.
        foreach (Control c in (w ?? Form).Controls)
            if (c is T t || (t = Kontrolka<T>(c)) != null)
                return t;
        return null;
    }

    public void Kliknij(string hint)
    {
        // Single throws unless exactly one bar button has this hint.
        Kontrolka<PodgladJpeg2>().Controls.OfType<DevExpress.XtraBars.BarDockControl>().SelectMany(d => d.Controls.OfType<Button>())
            .Single(b => ((DevExpress.XtraBars.BarItem)b.Tag).Hint == hint).PerformClick();
    }

    public void Dispose()
    {
        if (Form != null && !Form.IsDisposed)
            Form.Close();
        _timer.Dispose();
        Directory.Delete(_katalog, true);
    }
}
