/*
 * Command-line entry point that gathers logs. It merges arguments from an optional config file
 * into the argument list, then either prints help or resets a temp directory, resolves a work path
 * and the scans to run, and has a Gatherer perform and save them. Any exception is caught and
 * printed. Unless --silent is given, the console then waits for a key.
 */
using Miletra.GatherLogs.BL;
using Miletra.GatherLogs.Domain;
using Miletra.GatherLogs.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ScanType = Miletra.GatherLogs.Enums.ScanItem;

namespace GatherLogs {
    internal static class Program {
        private static readonly Logger Log = new Logger();
        private static readonly Print Print = new Print();

        private static void Main(string[] args) {
            try {
                Log.ClearLog();

                // Config entries are appended after the command-line arguments, so the later
                // checks for help, work path, scan opt-outs and --silent all see both sources.
                // This test is an exact, case-sensitive match, unlike the substring search used to
                // find the path.
                if (args.Contains("--config")) {
                    var fromConfig = Utils.ReadFromConfigurationFile(GetConfigLocationFromArgs(args));
                    args = args.Concat(fromConfig).ToArray();
                }

                if (args.Contains("--help", StringComparer.InvariantCultureIgnoreCase) || args.Contains("-h", StringComparer.InvariantCultureIgnoreCase)) {
                    Print.Help();
                } else {
                    // Removing before adding clears any directory left from an earlier run before
                    // a fresh one is created.
                    Utils.RemoveTempDir();
                    Utils.AddTempDir();

                    Print.Info("Starting logGather.exe v" + Environment.MachineName + "\r\n");

                    var workPath = GetWorkPathFromArgs(args);
                    var inputParams = GetInputParamsFromArgs(args);

                    // The Gatherer gets the resolved work path and a parameter list whose
                    // IsSetToScan flags already reflect the opt-outs.
                    var gatherer = new Gatherer(workPath, inputParams);
                    gatherer.PerformScans();
                    gatherer.SaveScans();

                    Print.Success("\r\n   Done");

                    Utils.RemoveTempDir();
                }
            } catch (Exception e) {
                Print.Error(e);
            }

            // This check sits after the try block, so the pause also happens after an error.
            // Because args may include config entries, a config file can turn the pause off.
            if (!args.Contains("--silent", StringComparer.InvariantCultureIgnoreCase)) {
                Print.ConsoleMessage(Environment.NewLine + " > Press a key to continue...");

                Console.ReadKey();
            }
            Console.ForegroundColor = ConsoleColor.White;
        }

        private static string GetConfigLocationFromArgs(string[] args) {
            var configPath = string.Empty;

            // Matches any argument that contains --config, ignoring case, so --CONFIG or
            // --config=x also match; the path is read from the argument that follows it.
            var index = Array.FindIndex(args, w => w.IndexOf("--config", StringComparison.InvariantCultureIgnoreCase) >= 0);
            if (index > -1) {
                // index + 2 > args.Length means no argument follows: with two args and --config at
                // index 1, 3 > 2 throws. Otherwise ++index moves index onto the path argument.
                if (index + 2 > args.Length || string.IsNullOrEmpty(args[++index])) {
                    throw new CustomException("No valid config file path provided", string.Empty);
                }

                configPath = args[index];
                if (!File.Exists(configPath)) {
                    throw new CustomException("The specified config file location '" + configPath + "' does not exist or is invalid.", string.Empty);
                }

                Print.Special("Config file: " + configPath + "\r\n", "   ");
            }
            // Returns an empty string when no argument contains --config.
            return configPath;
        }

        private static string GetWorkPathFromArgs(string[] args) {
            var workPath = string.Empty;

            // Uses the same lookup as the config path. When no argument contains --work, the
            // current directory is used instead.
            var index = Array.FindIndex(args, w => w.IndexOf("--work", StringComparison.InvariantCultureIgnoreCase) >= 0);
            if (index > -1) {
                if (index + 2 > args.Length || string.IsNullOrEmpty(args[++index])) {
                    throw new CustomException("No valid work path provided", string.Empty);
                }

                workPath = args[index];
                if (!Directory.Exists(workPath)) {
                    throw new CustomException("The specified work location '" + workPath + "' does not exist or is invalid.", string.Empty);
                }

                Print.Special("Work location: " + workPath + "\r\n", "   ");
            }

            if (string.IsNullOrEmpty(workPath)) {
                workPath = Directory.GetCurrentDirectory();
                Print.Info("Work location: " + workPath + "\r\n");
            }
            return workPath;
        }

        private static List<InputParameter> GetInputParamsFromArgs(string[] args) {
            // Each parameter keeps its default IsSetToScan unless its InputKey appears in the
            // arguments, which turns that scan off, so keys act as opt-outs. The Everything item
            // is never switched off here.
            List<InputParameter> inputParams = InputParameters.GetAllInputParameters();

            foreach (var inputParameter in inputParams) {
                if (inputParameter.ScanItem != ScanType.Everything && args.Contains(inputParameter.InputKey, StringComparer.InvariantCultureIgnoreCase)) {
                    Print.Special(inputParameter.InputKey + " called, adjusting scans", "   ");
                    inputParameter.IsSetToScan = false;
                }
            }
            return inputParams;
        }
    }
}
