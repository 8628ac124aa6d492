/*
 * Maps WebsiteInstall onto dbo.tsysWebsiteInstall with an int key and every column required. Each
 * row records a machine name of up to 60 characters, a version string of up to 50, and two
 * datetime values for when the install started and when it was last polled.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Miletra.OnPremise.AutoUpdate.Domain;

namespace Miletra.OnPremise.AutoUpdate.Persistence.Mapping;

internal class WebsiteInstallMapping : IEntityTypeConfiguration<WebsiteInstall>
{
    public void Configure(EntityTypeBuilder<WebsiteInstall> builder)
    {
        builder.ToTable("tsysWebsiteInstall", "dbo");
        builder.HasKey(x => x.WebsiteInstallId);

        builder.Property(x => x.WebsiteInstallId)
            .HasColumnType("int")
            .IsRequired();

        builder.Property(x => x.MachineName)
            .HasColumnType("nvarchar")
            .HasMaxLength(60)
            .IsRequired();

        builder.Property(x => x.Version)
            .HasColumnType("nvarchar")
            .HasMaxLength(50)
            .IsRequired();

        // The datetime column type stores no time zone, so nothing here enforces that these values
        // are UTC.
        builder.Property(x => x.StartedUtc)
            .HasColumnType("datetime")
            .IsRequired();

        builder.Property(x => x.LastPolledUtc)
            .HasColumnType("datetime")
            .IsRequired();
    }
}
