#pragma warning disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Miletra.Discovery.Hub.Persistence.Migrations
{
    [DbContext(typeof(HubContext))]
    [Migration("20240301083628_FeatureManagementV2")]
    partial class FeatureManagementV2
    {
    }
}
