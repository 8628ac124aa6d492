#nullable disable
using System;
using System.Diagnostics.CodeAnalysis;
using Miletra.Discovery.Model.Enums;
using Miletra.IT.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using NodaTime;

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
	[DbContext(typeof(HubContext))]
	[Migration("20221205141708_ArpProtocol")]
    [ExcludeFromCodeCoverage]
	public partial class ArpProtocol : Migration
    {
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "6.0.5");

            modelBuilder.Entity("Miletra.IT.Model.Agents.Legacy.Agent", b =>
                {
                    b.Property<Guid?>("Id")
                        .HasColumnType("TEXT");

                    b.Property<string>("ConfigXml")
                        .HasColumnType("TEXT");

                    b.Property<string>("Definition")
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsDefault")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsLegacy")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<int>("Version")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("LegacyAgents", (string)null);
                });

            modelBuilder.Entity("Miletra.IT.Model.Agents.Legacy.PackageCompleteInfo", b =>
                {
                    b.Property<Guid?>("Id")
                        .HasColumnType("TEXT");

                    b.Property<string>("Definition")
                        .HasColumnType("TEXT");

                    b.Property<string>("DisplayName")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<string>("Version")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("PackagesInfo", (string)null);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.AgentSearch.DomainCredentialProfile", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>("SearchAllDomains")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("DomainCredentials", (string)null);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.AgentSearch.ExcludedDomain", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("ProfileId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Value")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.HasKey("Id");

                    b.HasIndex("ProfileId");

                    b.ToTable("ExcludedDomains", (string)null);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.AgentSearch.LDAPCredential", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Domain")
                        .HasColumnType("TEXT");

                    b.Property<int>("Port")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("ProfileId")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServerOrIP")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("ProfileId");

                    b.ToTable("DomainServers", (string)null);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.AgentSearch.ReverseDNSCredential", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("ProfileId")
                        .HasColumnType("TEXT");

                    b.Property<string>("ServerOrIP")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("ProfileId");

                    b.ToTable("DnsServers", (string)null);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.Cryptography.SNMPCredential", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<uint?>("Integrity")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("IntegrityInitialized")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.Property<string>("PEMCert1")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.Property<string>("PEMCert2")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.Property<string>("PEMCert3")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.Property<int>("ReferencedCount")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("SelfInitialized")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("V1V2_ReadOnlyCommunityString")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("BLOB")
                        .HasDefaultValue(new byte[] { });

                    b.Property<byte[]>("V1V2_ReadWriteCommunityString")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("BLOB")
                        .HasDefaultValue(new byte[] { });

                    b.Property<byte[]>("V3_AuthenticationPassphrase")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("BLOB")
                        .HasDefaultValue(new byte[] { });

                    b.Property<uint?>("V3_AuthenticationPassphraseProtectorId")
                        .HasColumnType("INTEGER");

                    b.Property<uint?>("V3_AuthenticationPassphraseProtectorInitializationVector")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("V3_EncryptionPassphrase")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("BLOB")
                        .HasDefaultValue(new byte[] { });

                    b.Property<uint?>("V3_EncryptionPassphraseProtectorId")
                        .HasColumnType("INTEGER");

                    b.Property<uint?>("V3_EncryptionPassphraseProtectorInitializationVector")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("V3_ReadOnlyUsername")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("BLOB")
                        .HasDefaultValue(new byte[] { });

                    b.Property<byte[]>("V3_ReadWriteUsername")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("BLOB")
                        .HasDefaultValue(new byte[] { });

                    b.HasKey("Id");

                    b.ToTable("SnmpIpScanCredentials", (string)null);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.Cryptography.WMICredential", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<uint?>("Integrity")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("IntegrityInitialized")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.Property<string>("ReadOnlyDomain")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.Property<byte[]>("ReadOnlyPassword")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("BLOB")
                        .HasDefaultValue(new byte[] { });

                    b.Property<uint?>("ReadOnlyPasswordProtectorId")
                        .HasColumnType("INTEGER");

                    b.Property<uint?>("ReadOnlyPasswordProtectorInitializationVector")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ReadOnlyUsername")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.Property<string>("ReadWriteDomain")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.Property<uint?>("ReadWritePasswordProtectorId")
                        .HasColumnType("INTEGER");

                    b.Property<uint?>("ReadWritePasswordProtectorInitializationVector")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ReadWriteUsername")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.Property<byte[]>("SecureReadOnlyPassword")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("BLOB")
                        .HasDefaultValue(new byte[] { });

                    b.Property<byte[]>("SecureReadWritePassword")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("BLOB")
                        .HasDefaultValue(new byte[] { });

                    b.HasKey("Id");

                    b.ToTable("WmiIpScanCredentials", (string)null);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.Cryptography.WindowsAuthenticationAndProvissioningCredential", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsDefault")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<int>("Order")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("SearchAllDomains")
                        .HasColumnType("INTEGER");

                    b.Property<string>("SecurePassword")
                        .HasColumnType("TEXT");

                    b.Property<string>("SecurePasswordProtectorName")
                        .HasColumnType("TEXT");

                    b.Property<int?>("SecurePasswordProtectorType")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Username")
                        .HasColumnType("TEXT");

                    b.Property<string>("_AgentDomain")
                        .HasColumnName("AgentDomain")
                        .HasColumnType("TEXT");

                    b.Property<int>("_AgentKeepAliveTimeoutSeconds")
                        .HasColumnName("AgentKeepAliveTimeoutSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<int>("_AgentKeepAliveUpdateTimeSeconds")
                        .HasColumnName("AgentKeepAliveUpdateTimeSeconds")
                        .HasColumnType("INTEGER");

                    b.Property<string>("_LdapDomain")
                        .HasColumnName("LdapDomain")
                        .HasColumnType("TEXT");

                    b.Property<int>("_LdapPortNumber")
                        .HasColumnName("LdapPortNumber")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("WindowsAuthenticationAndProvissioningCredentials");

                    b.HasDiscriminator<string>("Discriminator").HasValue("WindowsAuthenticationAndProvissioningCredential");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.Discovery.ActiveDirectoryDiscoveryOptions", b =>
                {
                    b.Property<Guid>("ProfileId")
                        .HasColumnType("TEXT");

                    b.Property<bool>("CheckADComputerDNSNames")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("CheckADComputerOSNames")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnableADDomainDiscovery")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("UseCredentialsAndIpsFromActiveDirectory")
                        .HasColumnType("INTEGER");

                    b.HasKey("ProfileId");

                    b.ToTable("ActiveDirectoryDiscoveryOptions");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.Discovery.DnsDiscoveryOptions", b =>
                {
                    b.Property<Guid>("ProfileId")
                        .HasColumnType("TEXT");

                    b.Property<bool>("EnableDnsDiscovery")
                        .HasColumnType("INTEGER");

                    b.HasKey("ProfileId");

                    b.ToTable("DnsDiscoveryOptions");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.Discovery.GeneralDiscoveryOptions", b =>
                {
                    b.Property<Guid>("ProfileId")
                        .HasColumnType("TEXT");

                    b.Property<bool>("EnableNmapAndNetDiscovery")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnableSnmpDiscovery")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnableWMIDiscovery")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ScanReachableDevices")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ScanWMIAndSNMPReachableDevices")
                        .HasColumnType("INTEGER");

                    b.HasKey("ProfileId");

                    b.ToTable("GeneralDiscoveryOptions");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.ExportSettings.ExportJob", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("ExportJobs", (string)null);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.ExportSettings.MsSqlExportTarget", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("ConnectionInfo")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.Property<bool>("Enabled")
                        .HasColumnType("INTEGER");

                    b.Property<string>("TableName")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.HasKey("Id");

                    b.ToTable("MsSqlExportTargets");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.ExportSettings.TextFileFormat", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("Enclosure")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.Property<string>("EncloseIfContainsDelimiter")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.Property<string>("EncloseIfContainsNewline")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.Property<bool>("HasHeaderRow")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER")
                        .HasDefaultValue(false);

                    b.Property<bool>("RightToLeft")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("TextFileFormats");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.ExportSettings.TextFileTarget", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<bool>("Enabled")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FilePath")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.HasKey("Id");

                    b.ToTable("TextTargets");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.ExportSettings.XlsFileTarget", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<bool>("Enabled")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FilePath")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.HasKey("Id");

                    b.ToTable("TextTargets");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.Requesters.RequestCredentialProfile", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("RequestCredentialProfiles");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.Requesters.Requester", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<int>("RequestCredentialProfileId")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("RequesterIdentity")
                        .HasColumnType("TEXT");

                    b.Property<int>("RequesterType")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("RequestCredentialProfileId");

                    b.ToTable("Requesters", (string)null);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.ScanRules.AssetTypeSelection", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("AssetId")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("AssetTypeId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("AssetTypeId");

                    b.ToTable("AssetTypeSelections", (string)null);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.ScanRules.DefaultSelection", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<bool>("Selected")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("Type")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("DefaultSelections", (string)null);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.ScanRules.ISelection", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("AssetId")
                        .HasColumnType("TEXT");

                    b.Property<int?>("Type")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("Selections", (string)null);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.SNMPScanning.SNMPRange", b =>
                {
                    b.Property<Guid?>("Id")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("AssociatedCredentialId")
                        .HasColumnType("TEXT");

                    b.Property<string>("ChildOverridenProperties")
                        .HasColumnType("TEXT");

                    b.Property<long>("RequestTimeout")
                        .HasColumnType("INTEGER");

                    b.Property<long>("RetryDelay")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Retrys")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("SNMPRanges");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.SNMPScanning.SNMPRangeV2", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<long?>("RequestTimeout")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("RetryDelay")
                        .HasColumnType("INTEGER");

                    b.Property<uint?>("Retrys")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("credentialId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("SNMPRanges");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.SNMPScanning.SnmpCredential", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<uint?>("Integrity")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("IntegrityInitialized")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<string>("PEMCert1")
                        .HasColumnType("TEXT");

                    b.Property<string>("PEMCert2")
                        .HasColumnType("TEXT");

                    b.Property<string>("PEMCert3")
                        .HasColumnType("TEXT");

                    b.Property<long>("RequestTimeout")
                        .HasColumnType("INTEGER");

                    b.Property<long>("RetryDelay")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Retrys")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("SelfInitialized")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("Type")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("V1V2_ReadOnlyCommunityString")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("BLOB")
                        .HasDefaultValue(new byte[] { });

                    b.Property<byte[]>("V1V2_ReadWriteCommunityString")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("BLOB")
                        .HasDefaultValue(new byte[] { });

                    b.Property<byte[]>("V3_AuthenticationPassphrase")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("BLOB")
                        .HasDefaultValue(new byte[] { });

                    b.Property<uint?>("V3_AuthenticationPassphraseProtectorId")
                        .HasColumnType("INTEGER");

                    b.Property<uint?>("V3_AuthenticationPassphraseProtectorInitializationVector")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("V3_EncryptionPassphrase")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("BLOB")
                        .HasDefaultValue(new byte[] { });

                    b.Property<uint?>("V3_EncryptionPassphraseProtectorId")
                        .HasColumnType("INTEGER");

                    b.Property<uint?>("V3_EncryptionPassphraseProtectorInitializationVector")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("V3_ReadOnlyUsername")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("BLOB")
                        .HasDefaultValue(new byte[] { });

                    b.Property<byte[]>("V3_ReadWriteUsername")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("BLOB")
                        .HasDefaultValue(new byte[] { });

                    b.Property<int>("Version")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("SnmpCredentials", (string)null);

                    b.HasDiscriminator<string>("Discriminator").HasValue("SnmpCredential");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.SNMPScanning.SnmpCredentialRange", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("ChildOverridenProperties")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("CredentialId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<string>("NetworkSpecificationString")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("ParentTemplateId")
                        .HasColumnType("TEXT");

                    b.Property<long?>("RequestTimeout")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("RetryDelay")
                        .HasColumnType("INTEGER");

                    b.Property<uint?>("Retries")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("CredentialId");

                    b.ToTable("SnmpCredentialRanges");

                    b.HasDiscriminator<int>("Type");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.SNMPScanning.SnmpScanSettings", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<bool?>("CopySettingsFromParent")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("EnableArpDiscovery")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsDefault")
                        .HasColumnType("INTEGER");

                    b.Property<int>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<string>("Settings")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("SnmpScanSettings", (string)null);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.TimeDependentParameters.TimeSpecification", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("Data")
                        .HasColumnType("TEXT");

                    b.Property<int>("ParameterType")
                        .HasColumnType("INTEGER");

                    b.Property<Instant>("TimeUTC")
                        .HasColumnType("TEXT");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("TimeSpecifications");

                    b.HasDiscriminator<int>("Type");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.WMIScanning.WMIRange", b =>
                {
                    b.Property<Guid?>("Id")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("AssociatedCredentialId")
                        .HasColumnType("TEXT");

                    b.Property<string>("ChildOverridenProperties")
                        .HasColumnType("TEXT");

                    b.Property<int>("ChildTemplate")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ParentTemplatePath")
                        .HasColumnType("TEXT");

                    b.Property<long>("RequestTimeout")
                        .HasColumnType("INTEGER");

                    b.Property<long>("RetryDelay")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("Retrys")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("WMIRanges");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.WMIScanning.WMIRangeV2", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CredentialId")
                        .HasColumnType("TEXT");

                    b.Property<string>("ParentTemplatePath")
                        .HasColumnType("TEXT");

                    b.Property<long?>("RequestTimeout")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("RetryDelay")
                        .HasColumnType("INTEGER");

                    b.Property<uint?>("Retrys")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("WMIRanges");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.WMIScanning.WQLPropery", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.Property<int>("ParentEntityId")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("QueryId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Value")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT")
                        .HasDefaultValue("");

                    b.Property<bool>("ValueApplied")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("WQLProperties", (string)null);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.WMIScanning.WQLQuery", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<int>("ClassType")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Query")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("ScanSettingsId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("ScanSettingsId");

                    b.ToTable("WQLQueries", (string)null);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.WMIScanning.WmiRange", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CredentialId")
                        .HasColumnType("TEXT");

                    b.Property<long?>("RequestTimeout")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("RetryDelay")
                        .HasColumnType("INTEGER");

                    b.Property<uint?>("Retrys")
                        .HasColumnType("INTEGER");

                    b.Property<string>("WMINameSpace")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("WmiScanSettingsId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("WmiRanges", (string)null);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.WMIScanning.WmiScanSettings", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsDefault")
                        .HasColumnType("INTEGER");

                    b.Property<uint>("MaxRetries")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("WmiScanSettings", (string)null);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.ScanRules.CustomAssetTypeSelection", b =>
                {
                    b.HasBaseType("Miletra.Discovery.Hub.Model.ScanRules.ISelection");

                    b.HasDiscriminator().HasValue(5);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.ScanRules.ManualActionSelection", b =>
                {
                    b.HasBaseType("Miletra.Discovery.Hub.Model.ScanRules.ISelection");

                    b.HasDiscriminator().HasValue(4);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.ScanRules.SubnetSelection", b =>
                {
                    b.HasBaseType("Miletra.Discovery.Hub.Model.ScanRules.ISelection");

                    b.Property<string>("NetworkSpecificationString")
                        .HasColumnType("TEXT");

                    b.Property<int>("SelectionScanAttemptType")
                        .HasColumnType("INTEGER");

                    b.HasDiscriminator().HasValue(3);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.TimeDependentParameters.DateOnly", b =>
                {
                    b.HasBaseType("Miletra.Discovery.Hub.Model.TimeDependentParameters.TimeSpecification");

                    b.HasDiscriminator().HasValue(0);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.TimeDependentParameters.DayOfWeekly", b =>
                {
                    b.HasBaseType("Miletra.Discovery.Hub.Model.TimeDependentParameters.TimeSpecification");

                    b.HasDiscriminator().HasValue(1);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.TimeDependentParameters.DayOfWeeklyInterval", b =>
                {
                    b.HasBaseType("Miletra.Discovery.Hub.Model.TimeDependentParameters.TimeSpecification");

                    b.HasDiscriminator().HasValue(2);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.ScanRules.DomainSelection", b =>
                {
                    b.HasBaseType("Miletra.Discovery.Hub.Model.ScanRules.ISelection");

                    b.Property<string>("DomainName")
                        .HasColumnType("TEXT");

                    b.HasDiscriminator().HasValue(2);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.SNMPScanning.SnmpV1V2Credential", b =>
                {
                    b.HasBaseType("Miletra.Discovery.Hub.Model.SNMPScanning.SnmpCredential");

                    b.HasDiscriminator().HasValue(5);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.SNMPScanning.SnmpV1Credential", b =>
                {
                    b.HasBaseType("Miletra.Discovery.Hub.Model.SNMPScanning.SnmpCredential");

                    b.ToTable((string)null);

                    b.HasDiscriminator().HasValue(4);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.SNMPScanning.SnmpV2Credential", b =>
                {
                    b.HasBaseType("Miletra.Discovery.Hub.Model.SNMPScanning.SnmpCredential");

                    b.ToTable((string)null);

                    b.HasDiscriminator().HasValue(3);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.SNMPScanning.SnmpV3Credential", b =>
                {
                    b.HasBaseType("Miletra.Discovery.Hub.Model.SNMPScanning.SnmpCredential");

                    b.ToTable((string)null);

                    b.HasDiscriminator().HasValue(6);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.SNMPScanning.SnmpV1V2CredentialRange", b =>
                {
                    b.HasBaseType("Miletra.Discovery.Hub.Model.SNMPScanning.SnmpCredentialRange");

                    b.HasDiscriminator().HasValue(5);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.SNMPScanning.SnmpV3CredentialRange", b =>
                {
                    b.HasBaseType("Miletra.Discovery.Hub.Model.SNMPScanning.SnmpCredentialRange");

                    b.HasDiscriminator().HasValue(6);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.WMIScanning.WmiSupplementalNameSpace", b =>
                {
                    b.HasBaseType("Miletra.Discovery.Hub.Model.WMIScanning.WmiRange");

                    b.Property<bool>("InheritProperties")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("ParentNamespaceId")
                        .HasColumnType("TEXT");

                    b.HasDiscriminator().HasValue(2);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.WMIScanning.WmiTopLevelNameSpace", b =>
                {
                    b.HasBaseType("Miletra.Discovery.Hub.Model.WMIScanning.WmiRange");

                    b.HasDiscriminator().HasValue(1);
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.AgentSearch.ExcludedDomain", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Model.AgentSearch.DomainCredentialProfile", null)
                        .WithMany("ExcludedDomains")
                        .HasForeignKey("ProfileId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.AgentSearch.LDAPCredential", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Model.AgentSearch.DomainCredentialProfile", null)
                        .WithMany("Servers")
                        .HasForeignKey("ProfileId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.AgentSearch.ReverseDNSCredential", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Model.AgentSearch.DomainCredentialProfile", null)
                        .WithMany("Servers")
                        .HasForeignKey("ProfileId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.Discovery.ActiveDirectoryDiscoveryOptions", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Model.AgentSearch.DomainCredentialProfile", "Profile")
                        .WithOne("ADDiscoveryOptions")
                        .HasForeignKey("Miletra.Discovery.Hub.Model.Discovery.ActiveDirectoryDiscoveryOptions", "ProfileId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Profile");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.Discovery.DnsDiscoveryOptions", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Model.AgentSearch.DomainCredentialProfile", "Profile")
                        .WithOne("DnsDiscoveryOptions")
                        .HasForeignKey("Miletra.Discovery.Hub.Model.Discovery.DnsDiscoveryOptions", "ProfileId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Profile");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.Discovery.GeneralDiscoveryOptions", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Model.AgentSearch.DomainCredentialProfile", "Profile")
                        .WithOne("GeneralDiscoveryOptions")
                        .HasForeignKey("Miletra.Discovery.Hub.Model.Discovery.GeneralDiscoveryOptions", "ProfileId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Profile");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.Requesters.Requester", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Model.Requesters.RequestCredentialProfile", "RequestCredentialProfile")
                        .WithMany("Requesters")
                        .HasForeignKey("RequestCredentialProfileId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("RequestCredentialProfile");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.ScanRules.AssetTypeSelection", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Model.ScanRules.DefaultSelection", "AssetType")
                        .WithMany()
                        .HasForeignKey("AssetTypeId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("AssetType");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.ScanRules.CustomAssetTypeSelection", b =>
                {
                    b.OwnsMany("Miletra.Discovery.Hub.Model.ScanRules.CustomAssetTypeSelection+FingerprintMatch", "FingerprintMatches", b1 =>
                        {
                            b1.Property<Guid>("Id")
                                .ValueGeneratedOnAdd()
                                .HasColumnType("TEXT");

                            b1.Property<uint?>("DeviceType")
                                .HasColumnType("INTEGER");

                            b1.Property<string>("Definition")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Kind")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Version")
                                .HasColumnType("TEXT");

                            b1.Property<Guid>("selectionId")
                                .HasColumnType("TEXT");

                            b1.HasKey("Id");

                            b1.HasIndex("selectionId");

                            b1.ToTable("CustomAssetTypeSelection_Matches", (string)null);

                            b1.WithOwner()
                                .HasForeignKey("selectionId");
                        });

                    b.Navigation("FingerprintMatches");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.SNMPScanning.SnmpCredentialRange", b =>
                {
                    b.HasOne("Miletra.Discovery.Hub.Model.SNMPScanning.SnmpCredential", "Credential")
                        .WithMany()
                        .HasForeignKey("CredentialId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.Navigation("Credential");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.AgentSearch.DomainCredentialProfile", b =>
                {
                    b.Navigation("ADDiscoveryOptions");

                    b.Navigation("DnsDiscoveryOptions");

                    b.Navigation("ExcludedDomains");

                    b.Navigation("GeneralDiscoveryOptions");

                    b.Navigation("Servers");
                });

            modelBuilder.Entity("Miletra.Discovery.Hub.Model.Requesters.RequestCredentialProfile", b =>
                {
                    b.Navigation("Requesters");
                });
#pragma warning restore 612, 618
        }
    }
}
