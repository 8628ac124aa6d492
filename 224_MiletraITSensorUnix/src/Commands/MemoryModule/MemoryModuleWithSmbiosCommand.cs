/*
 * Builds an smbios call for the memory-module structure type and turns its output into
 * MemoryModuleEntry records. Parse splits the text with ParsingRegexes.SmbiosCommandSplitRegex,
 * looks up seven labelled fields in each piece's lines with ':' as the separator, then filters the
 * list.
 */
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using Miletra.IT.Sensor.Unix.Constants;
using Miletra.IT.Sensor.Unix.Enums;
using Miletra.IT.Sensor.Unix.Interfaces.Validators;
using Miletra.IT.Sensor.Unix.Utility;
using Microsoft.Extensions.Logging;

namespace Miletra.IT.Sensor.Unix.Commands.MemoryModule
{
	public class MemoryModuleWithSmbiosCommand : UnixCommand<List<MemoryModuleEntry>>
	{
		public MemoryModuleWithSmbiosCommand(ILogger<MemoryModuleWithSmbiosCommand> logger, ICommonCommandsValidator commonCommandsValidator) : base(logger, commonCommandsValidator)
		{
		}

		public override bool TryWithSudo => true;

		public override bool SudoRequired => true;

		public override UnixBaseCommand? BaseCommand => UnixBaseCommand.Smbios;

		public override string CommandBuilder(params string[] parameters)
		{
			// parameters.First() throws InvalidOperationException when no argument is passed; the
			// first argument is followed by " -t " and the enum's integer value.
			return parameters.First() + " -t " + ((int)SmBiosType.MemoryModulesInformation).ToString();
		}

		public override List<MemoryModuleEntry> Parse(string commandOutput)
		{
			var entries = ParsingRegexes.SmbiosCommandSplitRegex.Split(commandOutput);

			var memoryModuleEntries = new List<MemoryModuleEntry>();

			foreach (var entry in entries)
			{
				var lines = entry.Split('\n');

				var memoryModuleEntry = new MemoryModuleEntry
				{
					Socket = ParsingUtility.FindValue(lines, "Socket Designation", ':'),

					BankConnections = ParsingUtility.FindValue(lines, "Bank Connections", ':'),

					CurrentSpeed = ParsingUtility.FindValue(lines, "Current Speed", ':'),

					Type = ParsingUtility.FindValue(lines, "Type", ':'),

					InstalledSize = ParsingUtility.FindValue(lines, "Installed Size", ':'),

					EnabledSize = ParsingUtility.FindValue(lines, "Enabled Size", ':'),

					ErrorStatus = ParsingUtility.FindValue(lines, "Error Status", ':')
				};

				memoryModuleEntries.Add(memoryModuleEntry);
			}

			// Every split piece becomes an entry with no check of its own, so this IsUnknow filter
			// is the only place entries are discarded.
			memoryModuleEntries.RemoveAll(p => p.IsUnknow);

			return memoryModuleEntries;
		}
	}
}
