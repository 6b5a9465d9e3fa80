/*
 * Checks the plug-in's start and shutdown. On start the buttons and the payment system appear, and
 * on dispose they go. A required setting left empty stops the start, and the host's culture change
 * is followed.
 */
using System.Linq;
using Brarovo.Front.Api.Host;
using Brarovo.Front.Api.RendaVik.Service.Project;
using Brarovo.Front.Api.RendaVik.Service.Project.Validators;
using Xunit;

public class StartTests
{
    [Fact]
    public void Start_adds_the_buttons_and_the_payment_system_and_Dispose_removes_them()
    {
        var host = new PluginHost();
        using (host)
        {
            // The buttons must appear in exactly this order.
            Assert.Equal(new[] { "PeP X-Report", "PeP Z-Report", "PeP Receipt Copy" }, host.Host.Operations.Buttons.Keys.ToArray());
            Assert.Equal("Brarovo.Front.Api.RendaVik", host.Processor.PaymentSystemKey);
            Assert.Contains("[INFO] The plug-in started successfully.", host.Log);
        }
        Assert.Empty(host.Host.Operations.Buttons);
        Assert.Empty(host.Host.Operations.PaymentSystems);
    }

    [Fact]
    public void An_empty_required_setting_stops_the_start()
    {
        using (var host = new PluginHost(s => s["Tid"] = ""))
        {
            // The double space comes from the message format, and a stopped start registers
            // nothing.
            Assert.Contains("[ERROR] The plug-in failed to start: Tid  is null or empty.", host.Log);
            Assert.Empty(host.Host.Operations.Buttons);
            Assert.Empty(host.Host.Operations.PaymentSystems);
        }
    }

    [Fact]
    public void Validator_names_every_empty_string_setting_and_skips_the_others()
    {
        using (var host = new PluginHost(s => { s["StoragePath"] = ""; s["ConnectionParams"] = ""; s["OperatorCode"] = 0; }))
        {
            var validator = new Validator(new PluginContextWrapper(), new SettingsService());
            Assert.False(validator.IsValidConfig(out var error));
            // Each empty string setting adds its own sentence ending in ". "; OperatorCode set to
            // 0 is not a string and is not named.
            Assert.Equal("StoragePath  is null or empty. ConnectionParams  is null or empty. ", error);
        }
    }

    [Fact]
    public void A_culture_change_from_the_host_is_followed()
    {
        using (var host = new PluginHost())
        {
            host.Host.Notifications.ChangeCulture(new System.Globalization.CultureInfo("pl-PL"));
            Assert.Equal("pl-PL", System.Globalization.CultureInfo.DefaultThreadCurrentCulture.Name);
        }
    }
}
