using System.Collections.Generic;

namespace Dravodor.PodgladPlikow
{
    public static class Stale
    {
        /// <summary>
        /// Names of the window settings kept in the registry.
        /// </summary>
        public const string Okno_X = "Okno_X";
        public const string Okno_Y = "Okno_Y";
        public const string OknoSzerokosc = "OknoSzerokosc";
        public const string OknoWysokosc = "OknoWysokosc";
        public const string OknoZmaksymalizowane = "OknoZmaksymalizowane";

        /// <summary>
        /// Extensions of files that are never listed: lower case, with the dot.
        /// </summary>
        public static readonly List<string> RozszerzeniaZablokowane = new List<string>
        {
            ".exe", ".com", ".bat", ".cmd", ".msi", ".scr", ".pif", ".vbs", ".js", ".ps1", ".dll", ".lnk"
        };
    }
}
