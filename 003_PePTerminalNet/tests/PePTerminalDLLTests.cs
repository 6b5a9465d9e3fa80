/*
 * Runs PePTerminalDLL through its IPePTerminal interface against a simulated card, giving every
 * test its own temporary folder. The constructor points the StoragePath setting into that folder
 * so each test starts from an empty journal. Each operation gets the folder as its log directory,
 * and Dispose deletes the folder with everything in it. Tests read results from the out parameters
 * (status, operation data as XML, message) and check the text the calls add to PePTerminal.log in
 * the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using PePTerminalNet;
using PePTerminalNet.Properties;
using Xunit;

public class PePTerminalDLLTests : IDisposable
{
    private const string Tid = "T0000003";
    /// <summary>
    /// A new Guid per instance keeps tests apart; xUnit creates one instance per test method, so no
    /// journal or log carries over from one test to the next.
    /// </summary>
    private readonly string _katalog = Path.Combine(Path.GetTempPath(), "PePTerminalNet.Tests", Guid.NewGuid().ToString("N"));
    private readonly IPePTerminal _terminal = new PePTerminalDLL();

    public PePTerminalDLLTests()
    {
        // A fresh journal: the simulated card starts with its full funds.
        Settings.Default["StoragePath"] = Path.Combine(_katalog, "terminal");
    }

    public void Dispose()
    {
        if (Directory.Exists(_katalog))
            Directory.Delete(_katalog, true);
    }

    /// <summary>
    /// Read anew on every access, so it holds all lines written by the calls so far;
    /// File.ReadAllText throws if the file does not exist yet.
    /// </summary>
    private string Log => File.ReadAllText(Path.Combine(_katalog, "PePTerminal.log"));

    private static XElement Xml(string dataOperation)
    {
        // Fails the test if the data carries an XML namespace, so the lookups of attributes and
        // elements by plain name in the tests stay valid.
        Assert.DoesNotContain("xmlns", dataOperation);
        return XElement.Parse(dataOperation);
    }

    [Fact]
    public void Wersja_is_the_assembly_version()
    {
        Assert.Equal(typeof(PePTerminalDLL).Assembly.GetName().Version.ToString(), _terminal.Wersja());
    }

    [Fact]
    public void TEST_CONN_passes_and_logs_the_session()
    {
        Assert.Equal(0, _terminal.TEST_CONN(Tid, _katalog, 0, out var komunikat));
        Assert.Equal("", komunikat);
        Assert.Contains("SESJA: TESTCONN", Log);
        Assert.Contains("TID terminala: " + Tid, Log);
    }

    [Fact]
    public void SALE_returns_success_and_the_operation_as_xml()
    {
        Assert.Equal(0, _terminal.SALE(Tid, 1234, _katalog, 0, out var stat, out var data, out var komunikat));
        Assert.Equal("SuccessSell", stat);
        Assert.Equal("", komunikat);
        var xml = Xml(data);
        Assert.Equal("DANE_OPERACJI", xml.Name.LocalName);
        Assert.Equal("1234", (string)xml.Attribute("amount"));
        Assert.Equal("SELL", (string)xml.Attribute("trx_type"));
        Assert.Equal(Tid, (string)xml.Attribute("tid"));
        Assert.Equal("VISA", (string)xml.Attribute("card_name"));
        Assert.Null(xml.Attribute("operator_code"));
        Assert.NotNull(xml.Element("dcc_data"));
        Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d$", (string)xml.Attribute("trx_datetime"));
        Assert.Contains("SESJA: SALE", Log);
        Assert.Contains("Transakcja zaakceptowana", Log);
    }

    [Fact]
    public void REVERSAL_reverses_the_last_sale_once()
    {
        _terminal.SALE(Tid, 700, _katalog, 0, out _, out var sprzedaz, out _);
        Assert.Equal(0, _terminal.REVERSAL(Tid, 700, 15, _katalog, 0, out var stat, out var data, out _));
        Assert.Equal("SuccessReversal", stat);
        Assert.Equal("REVERSAL", (string)Xml(data).Attribute("trx_type"));
        // The reversal's log must name the STAN the sale returned, which ties the reversal to that
        // sale.
        Assert.Contains("STAN: " + (string)Xml(sprzedaz).Attribute("STAN"), Log);

        // A second reversal of the same sale is refused, so a sale can be reversed only once.
        _terminal.REVERSAL(Tid, 700, 15, _katalog, 0, out stat, out _, out _);
        Assert.Equal("FailReversal", stat);
    }

    [Fact]
    public void REVERSAL_of_a_transaction_the_terminal_does_not_know_is_refused()
    {
        _terminal.SALE(Tid, 100, _katalog, 0, out _, out _, out _);
        // A TID other than the sale's makes the transaction unknown; the call still returns 0, and
        // the refusal shows only in stat and the log.
        Assert.Equal(0, _terminal.REVERSAL("T0000004", 100, 1, _katalog, 0, out var stat, out _, out _));
        Assert.Equal("FailReversal", stat);
        Assert.Contains("REJECTED_INCORRECT_DATA", Log);
    }

    [Fact]
    public void REFUND_puts_funds_back_on_the_card()
    {
        // Amounts are in hundredths: 500 is 5.00, and 100500 below is 1005.00, exactly the
        // starting funds plus this refund, so that sale passes only if the refund was credited.
        Assert.Equal(0, _terminal.REFUND(Tid, 500, _katalog, 0, out var stat, out var data, out _));
        Assert.Equal("SuccessRefund", stat);
        Assert.Equal("REFUND", (string)Xml(data).Attribute("trx_type"));
        // The card held 1000.00; with the refund a sale of 1005.00 is covered.
        _terminal.SALE(Tid, 100500, _katalog, 0, out stat, out _, out _);
        Assert.Equal("SuccessSell", stat);
    }

    [Fact]
    public void SALE_above_the_card_funds_is_refused()
    {
        // 100001 is one hundredth above the 1000.00 starting funds; a refused sale still returns 0
        // and reports STAN 0 in its data.
        Assert.Equal(0, _terminal.SALE(Tid, 100001, _katalog, 0, out var stat, out var data, out _));
        Assert.Equal("FailSell", stat);
        Assert.Equal("0", (string)Xml(data).Attribute("STAN"));
        Assert.Contains("UNSUFFIFCIENT_FUNDS", Log);
    }

    [Fact]
    public void Wrong_arguments_and_bridge_errors_return_1_with_komunikat()
    {
        // A return of 1 marks a call stopped before any transaction (an empty TID, a zero amount,
        // a TID refused at initialization), and komunikat carries the method tag and the reason.
        Assert.Equal(1, _terminal.SALE("", 100, _katalog, 0, out _, out _, out var komunikat));
        Assert.Equal("[SALE]: Brak identyfikatora terminala", komunikat);
        Assert.Equal(1, _terminal.REFUND(Tid, 0, _katalog, 0, out _, out _, out komunikat));
        Assert.Equal("[REFUND]: Błędna kwota transakcji", komunikat);
        Assert.Equal(1, _terminal.TEST_CONN("T00000099", _katalog, 0, out komunikat));
        Assert.Equal("[Initialization] Nieprawidłowe parametry przekazane do funkcji", komunikat);
        // Each of the three failed calls writes exactly one BŁĄD line to the log.
        Assert.Equal(3, Log.Split('\n').Count(l => l.Contains("BŁĄD: ")));
    }
}
