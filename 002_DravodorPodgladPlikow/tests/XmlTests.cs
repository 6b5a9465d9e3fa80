/*
 * Checks the XML helpers: the parameter list kept as one value per name, the file list read from
 * XML, and small helpers for text, exceptions and the registry.
 */
using System;
using Dravodor.PodgladPlikow;
using Dravodor.PodgladPlikow.XmlObjects;
using Xunit;

public class XmlTests
{
    [Fact]
    public void Parametry_keep_one_value_per_name_through_their_XML()
    {
        var parametry = new Parametry();
        parametry.Zmien(Stale.Okno_X, "10");
        parametry.Zmien(Stale.OknoZmaksymalizowane, "0");
        // Setting Okno_X a second time replaces its value, so two parameters remain.
        parametry.Zmien(Stale.Okno_X, "20");

        // With all three flags set the XML has no declaration and no namespaces; with none set, as
        // on the last line, the declaration stays.
        var xml = parametry.ExtToXml(true, true, true);
        Assert.DoesNotContain("<?xml", xml);
        Assert.DoesNotContain("xmlns", xml);
        Assert.Contains("<Parametr nazwa=\"Okno_X\">20</Parametr>", xml);

        var wczytane = xml.ExtXmlToObj<Parametry>();
        Assert.Equal(2, wczytane.Parametr.Count);
        Assert.Equal("20", wczytane.ZwrocWartoscParametru(Stale.Okno_X));
        Assert.Null(wczytane.ZwrocWartoscParametru(Stale.OknoSzerokosc));
        Assert.StartsWith("<?xml", parametry.ExtToXml(false, false, false));
    }

    [Fact]
    public void Files_reads_the_list_of_paths()
    {
        var files = Files.Deserialize("<Files><File>/a/b.png</File><File>c d.pdf</File></Files>");
        Assert.Equal(new[] { "/a/b.png", "c d.pdf" }, files.File);
        // An empty list gives a null array, not an empty one.
        Assert.Null(Files.Deserialize("<Files/>").File);
    }

    [Fact]
    public void Helpers_for_texts_and_exceptions()
    {
        Assert.True(" \t".ExtIsNullOrWhitespace());
        Assert.True(((string)null).ExtIsNullOrWhitespace());
        Assert.False("x".ExtIsNullOrWhitespace());
        var wyjatek = new InvalidOperationException("zewnętrzny", new FormatException("wewnętrzny"));
        // The messages of the exception and its inner exception are joined with the given
        // separator.
        Assert.Equal("zewnętrzny ==> wewnętrzny", wyjatek.ExtZwrocWyjatki(" ==> "));
        // Reading from a key that does not exist returns null.
        Assert.Null(UzytkiRejestr.WczytajZRejestru<string>(@"Software\Dravodor.PodgladPlikow.Tests\" + Guid.NewGuid().ToString("N"), "Brak"));
    }
}
