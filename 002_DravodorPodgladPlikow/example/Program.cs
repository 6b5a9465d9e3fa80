using System;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using Dravodor.PodgladPlikow;

/// <summary>
/// The calling program's part: shows the files named on the command line in the preview dialog,
/// which keeps its window bounds under HKEY_CURRENT_USER\Software\PodgladExample.
/// </summary>
internal static class Program
{
    [STAThread]
    private static void Main(string[] args)
    {
        var lista = "<Files>" + string.Concat(args.Select(a => "<File>" + SecurityElement.Escape(a) + "</File>")) + "</Files>";
        Application.EnableVisualStyles();
        using (var form = new FormPodgladPlikow(lista) { Rejestr_Klucz = @"Software\PodgladExample" })
            Application.Run(form);
    }
}
