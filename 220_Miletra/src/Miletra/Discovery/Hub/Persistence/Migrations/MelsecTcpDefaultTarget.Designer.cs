using Miletra.Discovery.Hub.Persistence;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
#nullable disable
namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    [DbContext(typeof(HubContext))]
    [Migration("20230131095228_MelsecTcpDefaultTarget")]
    public partial class MelsecTcpDefaultTarget : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "7.0.2");
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.AccessToken", ConfigureEntity01);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.AveabilityIssue", ConfigureEntity02);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.Batch", ConfigureEntity03);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.BatchPermission", ConfigureEntity04);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.BatchTarget", ConfigureEntity05);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.ClosedMessage", ConfigureEntity06);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.ClosedMessageTarget", ConfigureEntity07);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.ConfigurationParameter", ConfigureEntity08);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.DetailsMessage", ConfigureEntity09);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.Disclaimer", ConfigureEntity10);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.DiscoveredDevice", ConfigureEntity11);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.DiscoveryLog", ConfigureEntity12);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.FriendlyId", ConfigureEntity13);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.HasPermission", ConfigureEntity14);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.InquiryPermission", ConfigureEntity15);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.InquiryTarget", ConfigureEntity16);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.IntegrationId", ConfigureEntity17);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.KubernetesConfiguration", ConfigureEntity18);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.Message", ConfigureEntity19);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.MessageTarget", ConfigureEntity20);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.MessageType", ConfigureEntity21);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.MessageUpdateLog", ConfigureEntity22);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.MethodDetailedPermission", ConfigureEntity23);
            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.MethodPermission", ConfigureEntity24);

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.AccessToken", ConfigureEntity25);

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.AveabilityIssue", ConfigureEntity26);

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.Batch", ConfigureEntity27);

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.ClosedMessageTarget", ConfigureEntity28);

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.DiscoveredDevice", ConfigureEntity29);

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.DiscoveryLog", ConfigureEntity30);

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.FriendlyId", ConfigureEntity31);

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.InquiryTarget", ConfigureEntity32);

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.KubernetesConfiguration", ConfigureEntity33);

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.Message", ConfigureEntity34);

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.MethodDetailedPermission", ConfigureEntity35);

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.MethodPermission", ConfigureEntity36);

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.AveabilityIssue", ConfigureEntity37);

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.DiscoveredDevice", ConfigureEntity38);

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.InquiryPermission", ConfigureEntity39);

            modelBuilder.Entity("Miletra.Discovery.Hub.Persistence.Entities.MessageType", ConfigureEntity40);
#pragma warning restore 612, 618
        }
    }
}
