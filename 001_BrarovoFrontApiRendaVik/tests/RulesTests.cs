/*
 * Checks the Response factories, which turn terminal status codes into success flags and messages,
 * and the card slip built from a finished terminal transaction. The theory runs once per status
 * name, so an enum member without a message fails its own case.
 */
using System;
using System.Linq;
using Brarovo.Front.Api.Host;
using Brarovo.Front.Api.RendaVik.Enums;
using Brarovo.Front.Api.RendaVik.Models;
using Brarovo.Front.Api.RendaVik.Service.Project;
using Xunit;

public class RulesTests
{
    /// <summary>
    /// Joins the names of both enums into one case list; each name is tried as PB_TRX_STATUS first
    /// and parsed as PB_FN_RES only otherwise.
    /// </summary>
    public static TheoryData<string> Statuses()
    {
        var data = new TheoryData<string>();
        foreach (var name in Enum.GetNames(typeof(PB_TRX_STATUS)).Concat(Enum.GetNames(typeof(PB_FN_RES))))
            data.Add(name);
        return data;
    }

    [Theory]
    [MemberData(nameof(Statuses))]
    public void Every_terminal_status_has_its_message(string name)
    {
        var response = Enum.TryParse(name, out PB_TRX_STATUS status)
            ? Response.Fail(status, null)
            : Response.Fail((PB_FN_RES)Enum.Parse(typeof(PB_FN_RES), name));
        Assert.False(string.IsNullOrEmpty(response.Error));
    }

    [Fact]
    public void Response_Ok_succeeds_only_for_the_final_ok_statuses()
    {
        Assert.True(Response.Ok(PB_TRX_STATUS.PB_TS_OK, null).IsSuccess);
        Assert.True(Response.Ok(PB_TRX_STATUS.PB_TS_OK_REPORT_DATA, null).IsSuccess);
        Assert.True(Response.Ok(PB_FN_RES.PB_FR_OK).IsSuccess);

        // Ok does not force success: a refusal status stays a failure, keeps its message and
        // reports PB_FR_ERROR as InitializationStatus.
        var refused = Response.Ok(PB_TRX_STATUS.PB_TS_UNSUFFIFCIENT_FUNDS, null);
        Assert.True(refused.IsNotSuccess);
        Assert.Equal("Insufficient funds", refused.Error);
        Assert.Equal(PB_FN_RES.PB_FR_ERROR, refused.InitializationStatus);

        var timeout = Response.Ok(PB_FN_RES.PB_FR_TIMEOUT);
        Assert.True(timeout.IsNotSuccess);
        Assert.Equal(PB_FN_RES.PB_FR_TIMEOUT, timeout.InitializationStatus);
        Assert.Equal("Timeout occurred during POS operation", timeout.Error);
    }

    [Fact]
    public void The_card_slip_shows_the_terminal_record()
    {
        // The amount is in hundredths, so 1250 must print as 12.50, and each date and time part is
        // padded to two digits, 4 giving 04.
        var trx = new PB_PAYAPP_TRXEND
        {
            trx_type = 1, amount = 1250, STAN = 42, tid = "T0000009", outlet_Id = "M77", masked_pan_number = "****1111",
            card_name = "MASTERCARD", authorization_code = "A1B2C3", operator_code = 5,
            trx_datetime = new SYSTEMTIME { wYear = 2026, wMonth = 3, wDay = 4, wHour = 5, wMinute = 6, wSecond = 7 }
        };
        using (var host = new PluginHost())
        {
            var document = new DocumentTransaction(new PluginContextWrapper(), new XElementCreator());
            var slip = OperationService.Render(document.Create(Response.Ok(PB_TRX_STATUS.PB_TS_OK, trx)).Markup);
            foreach (var line in new[] { "STAN: ", "TID: ", "MID: ", "****1111", "KARTA: MASTERCARD", "KWOTA: ", "Kod autoryzacji: A1B2C3", "Operator: 5" })
                Assert.Contains(line, slip);
            Assert.Matches(@"STAN: +42\r?\n", slip);
            Assert.Matches(@"KWOTA: +12\.50 zt", slip);
            Assert.Matches(@"Data: 04\.03\.2026 +GODZINA: 05:06:07", slip);

            // A failed response yields no markup, so no slip is printed for it.
            Assert.Null(document.Create(Response.Fail(PB_TRX_STATUS.PB_TS_CARD_EXPIRED, trx)).Markup);
        }
    }
}
