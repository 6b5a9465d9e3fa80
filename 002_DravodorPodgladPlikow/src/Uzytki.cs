using System.ComponentModel;
using System.Reflection;

namespace Dravodor.PodgladPlikow
{
    public static class Uzytki
    {
        /// <summary>
        /// True while the designer hosts the controls.
        /// </summary>
        public static bool DesignMode => LicenseManager.UsageMode == LicenseUsageMode.Designtime;

        /// <summary>
        /// Wersja biblioteki, np. 1.0.0.0.
        /// </summary>
        public static string WersjaCom()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
