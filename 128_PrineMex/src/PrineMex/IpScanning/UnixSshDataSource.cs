/*
 * Reads host identity from a Unix-like host over an open Rebex SSH session by running uname with
 * different flags. checkIfValid should run first: it runs plain uname and returns an Exception
 * instead of throwing when the output is empty or looks like a shell or device error, and null on
 * success. Each getter runs one uname command and flattens its output to a single line without
 * "could not chdir to home directory" notices.
 */
using Rebex.Net;
using System;
using System.Linq;

namespace PrineMex.IpScanning
{
    public class UnixSshDataSource : IHostInfo
    {
        private readonly Ssh _ssh;

        public UnixSshDataSource(Ssh ssh)
        {
            _ssh = ssh;
        }

        public string getHostName()
        {
            var result = getResult("-n");
            return result;
        }

        public string getKernelName()
        {
            var result = getResult("-s");
            return result;
        }

        public string getKernelRelease()
        {
            var result = getResult("-r");
            return result;
        }

        public string getKernelVersion()
        {
            var result = getResult("-v");
            return result;
        }

        public string getDescription()
        {
            var result = getResult("-a");
            return result;
        }

        public Exception checkIfValid()
        {
            string output;
            try
            {
                var rawOutput = _ssh.RunCommand("uname");

                // Lower-cased so the checks below ignore case; a null result becomes "" and gives
                // the "No output" exception.
                output = filterOutput(rawOutput?.Trim().ToLowerInvariant());

                if (string.IsNullOrWhiteSpace(output))
                {
                    return new Exception("No output from uname");
                }

                // These prefixes and phrases catch shells and devices that answer with an error
                // message instead of a kernel name.
                if (output.StartsWith("uname:") ||
                    output.StartsWith("sh:") ||
                    output.StartsWith("bash:") ||
                    output.StartsWith("ash:") ||
                    output.StartsWith("csh:") ||
                    output.StartsWith("ksh:") ||
                    output.StartsWith("kernel:") ||
                    output.StartsWith("status") ||
                    output.Contains("tty name check failed") ||
                    output.Contains("command processing failed") ||
                    output.Contains("command not recognized") ||
                    output.Contains("command syntax error")
                    || output.Contains("this server rejects non-interactive ssh usage"))
                {
                    return new Exception("Could not execute uname: " + output);
                }
            }
            catch (Exception ex)
            {
                return ex;
            }
            return null;
        }


        /// <summary>
        /// Output starting with "uname:", an error from uname itself, becomes an empty string.
        /// Unlike checkIfValid, exceptions from RunCommand reach the caller.
        /// </summary>
        private string getResult(string arg)
        {
            var currentHostname = filterOutput(_ssh.RunCommand("uname " + arg.Trim()).Trim());
            if (currentHostname.ToLowerInvariant().StartsWith("uname:"))
            {
                currentHostname = "";
            }
            return currentHostname;
        }

        /// <summary>
        /// Multi-line output becomes one line: "Could not chdir to home directory /x\nLinux\r\n"
        /// gives "Linux", and "a\nb" gives "a b".
        /// </summary>
        private static string filterOutput(string input)
        {
            if (string.IsNullOrEmpty(input)) return "";
            input = removeUnwantedOutputLines(input);
            input = input.Replace('\n', ' ');
            input = input.Replace("\r", "");
            input = input.Replace("\0", "");
            return input.Trim();
        }

        private static string removeUnwantedOutputLines(string input)
        {
            var lines = input.Split('\n');
            // Each line is trimmed and lower-cased only for the test, so leading spaces and case
            // don't stop a notice from being dropped.
            var retVal = string.Join("\n", lines.Where(l => !l.Trim().ToLowerInvariant().StartsWith("could not chdir to home directory")));
            return retVal;
        }
    }
}
