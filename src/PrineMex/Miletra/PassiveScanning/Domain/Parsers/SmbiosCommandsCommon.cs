extern alias sensor;
using System.Collections.Generic;
using Miletra.Discovery.Model.Proto.Sensor.Unix;
using PrineMex.Domain.Linux;
using PrineMex.Utilities.DataSource;

namespace Miletra.PassiveScanning.Domain.Parsers;

// the SmbiosCommandsCommon members that have a same-named command in 224: they run it (UnixCommandRunner)
public partial class SmbiosCommandsCommon
{
    public string GetSmbiosPathWithUsrSbinSmbios(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Common.DmiDecode.SmbiosPathWithUsrSbinSmbiosCommand, string>(dataSource);
    public string GetSmbiosPathWithSbinSmbios(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Common.DmiDecode.SmbiosPathWithSbinSmbiosCommand, string>(dataSource);
    public string GetDmidecodePathWithUsrSbinDmidecode(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Common.DmiDecode.DmidecodePathWithUsrSbinDmidecodeCommand, string>(dataSource);
    public string GetDmidecodePathWithSbinDmidecode(IDataSource dataSource) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Common.DmiDecode.DmidecodePathWithSbinDmidecodeCommand, string>(dataSource);
    public string GetSmbiosPathWithCommandVSmbios(IDataSource dataSource, bool useSudo = false) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Common.DmiDecode.SmbiosPathWithCommandVSmbiosCommand, string>(dataSource, useSudo);
    public string GetDmidecodePathWithCommandVDmidecode(IDataSource dataSource, bool useSudo = false) => UnixCommandRunner.Run<sensor::Miletra.IT.Sensor.Unix.Commands.Common.DmiDecode.DmidecodePathWithCommandVDmidecodeCommand, string>(dataSource, useSudo);
}
