/*
 * Base class for a single shell command. It decides whether to use sudo, runs the command text
 * through an IDataSource, strips sudo prompt noise from the output, validates it, and parses it
 * into T. Subclasses supply either a fixed Command or a CommandBuilder, plus Parse and optionally
 * the sudo flags and BaseCommand. Every failure is caught and logged at debug level, so a caller
 * sees the default tuple instead of an exception.
 */
#nullable enable
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf.Collections;
using Miletra.Discovery.Common.DataSources;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Exceptions;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using System.Threading.Channels;
using Miletra.IT.Sensor.Unix.Commands.Shared;
using System.Text.RegularExpressions;

namespace Miletra.IT.Sensor.Unix.Commands
{
    public abstract partial class UnixCommand<T> : IUnixCommand<T>
    {
        /// <summary>
        /// Protected so that subclasses can log through the same logger.
        /// </summary>
        protected readonly ILogger Logger;

        /// <summary>
        /// The name of the concrete subclass, captured once and used as the prefix of every log
        /// message.
        /// </summary>
        private readonly string _className;
        private readonly ICommonCommandsValidator _commonCommandsValidator;

        public abstract T Parse(string commandOutput);

        protected UnixCommand(ILogger logger, ICommonCommandsValidator commonCommandsValidator)
        {
            Logger = logger;
            _commonCommandsValidator = commonCommandsValidator;
            _className = GetType().Name;
        }

        /// <summary>
        /// When null, ExecuteCommand builds the command text with CommandBuilder from its variables
        /// instead.
        /// </summary>
        public virtual string? Command { get; }

        /// <summary>
        /// Indicates whether the command can be executed with sudo.
        /// </summary>
        public virtual bool TryWithSudo => false;

        /// <summary>
        /// Indicates whether the command is required to be executed with sudo.
        /// </summary>
        public virtual bool SudoRequired => false;

        /// <summary>
        /// Null unless overridden. It is only read by IsExpectedCommand when TryWithSudo is set.
        /// </summary>
        public virtual UnixBaseCommand? BaseCommand => null;

        /// <summary>
        /// Runs only when the data source returned a status code, after the sudo prompt has been
        /// stripped. Exceptions from the validator reach the outer catch of ExecuteCommand and turn
        /// into the default result.
        /// </summary>
        public virtual void Validate(CommandResult commandResult)
        {
            _commonCommandsValidator.ValidateCommandHasEmptyResult(commandResult.Output);
            _commonCommandsValidator.ValidateStatusCode(commandResult.StatusCode);
        }

        /// <summary>
        /// Returns the parsed value together with the status code. On any failure it returns the
        /// default tuple: default of T and a null status code.
        /// </summary>
        public virtual async Task<(T?, int?)> ExecuteCommand(IDataSource dataSource, RepeatedField<CommandInformation>? commandInformation = null, CancellationToken cancellationToken = default, params string[] variables)
        {
            Logger.LogDebug("'{className}' - Executing command", _className);

            try
            {
                var command = Command ?? CommandBuilder(variables);

                var sudo = false;

                if (TryWithSudo)
                {
                    // No command information means sudo is assumed. Otherwise exactly one entry
                    // must match BaseCommand, because Single throws on zero or several matches,
                    // which also ends in the default result.
                    if (commandInformation?.Single(IsExpectedCommand)?.IsSudoAvailable ?? true)
                    {
                        sudo = true;
                    }
                    else if (!SudoRequired)
                    {
                        sudo = false;
                    }
                    else
                    {
                        // A command that requires sudo where sudo is unavailable fails here, and
                        // the outer catch turns that into the default result.
                        throw new UnixMissingPermissionsException();
                    }
                }

                var commandResult = await dataSource.RunCommand(command, sudo, cancellationToken).ConfigureAwait(false);

                // A null status code skips prompt removal and validation, and Parse receives an
                // empty string.
                if (commandResult.StatusCode != null)
                {
                    Logger.LogDebug("'{className}' - Command result: {StatusCode}', Output: {Output}", _className, commandResult.StatusCode, commandResult.Output);

                    commandResult.Output = RemoveSudoPrompt(commandResult.Output);
                    Validate(commandResult);
                    Logger.LogDebug("'{className}' - Command execution successful", _className);
                }
                else
                {
                    commandResult.Output = string.Empty;
                }

                // Parse failures are logged apart from execution failures, but both give the
                // default tuple and drop the status code.
                try
                {
                    Logger.LogDebug("'{className}' - Parsing command output", _className);
                    return (Parse(commandResult.Output), commandResult.StatusCode);
                }
                catch (UnixException ex)
                {
                    Logger.LogDebug(ex, "'{className}' - Unable to parse output.", _className);
                }
                catch (Exception ex)
                {
                    Logger.LogDebug(ex, "'{className}' - Unexpected exception when parsing output.", _className);
                }

                return default;
            }
            catch (Exception ex)
            {
                Logger.LogDebug(ex, "'{className}' - Unexpected exception when executing command.", _className);
            }

            Logger.LogDebug("'{className}' - Command execution failed", _className);
            return default;

        }

        public virtual string CommandBuilder(params string[] parameters) => throw new NotSupportedException();

        /// <summary>
        /// Removes every "[sudo] password for &lt;name&gt;:" that is followed by whitespace, then
        /// trailing newlines. After that it drops leading lines that begin with either prompt text,
        /// one line at a time. For example "!sudo password prompt ...\n[sudo] password for u:
        /// \nabc" ends as "abc".
        /// </summary>
        private static string RemoveSudoPrompt(string commandOutput)
        {
            // Remove potential output from sudo prompt
            commandOutput = UnixCommand.SudoRegex.Replace(commandOutput, string.Empty);
            commandOutput = commandOutput.TrimEnd('\n');
            // Edge case where sudo timestamp is not updated and the !sudo password prompt ... message is followed by the sudo prompt [sudo] password for user:   
            while (commandOutput.StartsWith("!sudo password prompt", StringComparison.OrdinalIgnoreCase) || commandOutput.StartsWith("[sudo] password for ", StringComparison.OrdinalIgnoreCase))
            {
                var indexOfNewLine = commandOutput.IndexOf('\n');
                // A prompt line with no newline after it is the whole output, so the result
                // becomes empty and the loop ends.
                commandOutput = indexOfNewLine != -1 ? commandOutput.Substring(indexOfNewLine + 1, commandOutput.Length-(indexOfNewLine + 1)) : string.Empty;
            }

            return commandOutput;
        }

        /// <summary>
        /// Compares the entry's Command text with the enum member name of BaseCommand, for example
        /// "DmiDecode".
        /// </summary>
        private bool IsExpectedCommand(CommandInformation c) 
            => c.Command == BaseCommand.ToString();
    }

    public static class UnixCommand
    {
        /// <summary>
        /// Held in a non-generic class so that one compiled instance serves every
        /// UnixCommand&lt;T&gt;. The lookahead requires whitespace after the colon without removing
        /// it.
        /// </summary>
        public static readonly Regex SudoRegex = new Regex($@"\[sudo\] password for [^:]+:(?=\s)", RegexOptions.Compiled, TimeSpan.FromSeconds(3));
    }
}
