using System;
using System.IO;
using PePTerminalNet;

/// <summary>
/// A COM caller's part: runs the operations named on the command line, in order, through
/// IPePTerminal, then prints the session log.
/// Usage: PePTerminalExample.exe tid logFolder (version | test | sale N | reversal N | refund N)...
/// with N in grosze.
/// </summary>
internal static class Program
{
    private static int Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.WriteLine("PePTerminalExample.exe tid logFolder (version | test | sale N | reversal N | refund N)...");
            return 2;
        }
        IPePTerminal terminal = new PePTerminalDLL();
        string tid = args[0], log = args[1];
        int rc = 0;
        for (int i = 2; i < args.Length; i++)
        {
            string op = args[i].ToLower(), stat = "", data = "", komunikat;
            int amount = op == "version" || op == "test" ? 0 : int.Parse(args[++i]);
            switch (op)
            {
                case "version": Console.WriteLine("Wersja: " + terminal.Wersja()); continue;
                case "test": rc = terminal.TEST_CONN(tid, log, 0, out komunikat); break;
                case "sale": rc = terminal.SALE(tid, amount, log, 0, out stat, out data, out komunikat); break;
                case "reversal": rc = terminal.REVERSAL(tid, amount, 0, log, 0, out stat, out data, out komunikat); break;
                case "refund": rc = terminal.REFUND(tid, amount, log, 0, out stat, out data, out komunikat); break;
                default: Console.WriteLine("Nieznana operacja: " + op); return 2;
            }
            Console.WriteLine("{0} {1}: kod {2}, StatOperation: {3}, komunikat: {4}", op.ToUpper(), amount, rc, stat, komunikat);
            if (data.Length > 0)
                Console.WriteLine(data);
        }
        Console.WriteLine("--- " + Path.Combine(log, "PePTerminal.log"));
        Console.WriteLine(File.ReadAllText(Path.Combine(log, "PePTerminal.log")));
        return rc;
    }
}
