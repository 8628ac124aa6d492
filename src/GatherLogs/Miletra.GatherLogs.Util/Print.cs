// Console output in colours by kind; each line also goes to the run log.
using Miletra.GatherLogs.Domain;

namespace Miletra.GatherLogs.Util
{
    internal class Print
    {
        private static readonly Logger Log = new Logger();

        internal void ConsoleMessage(string message) => Write(ConsoleColor.White, message);

        internal void Info(string message) => Write(ConsoleColor.Gray, "   " + message);

        internal void Success(string message) => Write(ConsoleColor.Green, "   " + message);

        internal void Warning(string message) => Write(ConsoleColor.Yellow, "   Warning: " + message);

        internal void Special(string message, string indent) => Write(ConsoleColor.Cyan, indent + message);

        internal void Error(Exception e)
        {
            var data = e is CustomException custom && !string.IsNullOrEmpty(custom.Data) ? " (" + custom.Data + ")" : string.Empty;
            Write(ConsoleColor.Red, "   Error: " + e.Message + data);
            if (!(e is CustomException)) Log.Write(e.ToString());
        }

        internal void Help()
        {
            ConsoleMessage("Collects the Miletra installation's logs and database facts into a zip file.");
            ConsoleMessage("Usage: GatherLogs [--work <folder>] [--config <file>] [--silent] [key ...]");
            ConsoleMessage("   --work <folder>   folder the zip file is written to (default: the current folder)");
            ConsoleMessage("   --config <file>   file of further arguments, one per line");
            ConsoleMessage("   --silent          do not wait for a key at the end");
            ConsoleMessage("   --help, -h        show this help");
            ConsoleMessage("Each key leaves its item out:");
            foreach (var parameter in InputParameters.GetAllInputParameters().Where(p => p.ScanItem != Enums.ScanItem.NotSet))
            {
                ConsoleMessage("   " + parameter.InputKey.PadRight(12) + parameter.Description);
            }
        }

        private static void Write(ConsoleColor colour, string message)
        {
            Console.ForegroundColor = colour;
            Console.WriteLine(message);
            Log.Write(message);
        }
    }
}
