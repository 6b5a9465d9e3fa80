/*
 * Treats the trial as never expired: it writes a debug message and always returns false.
 */
using Brarovo.Front.Api.RendaVik.Extension;

namespace Brarovo.Front.Api.RendaVik.Service.Project.Validators
{
    internal static class LicenseValidator
    {
		internal static bool IsTrialVersionExpired()
        {
            PluginContext.Log.DebugInfo($"Prod version. No check for trial");
            return false;
        }
    }
}
