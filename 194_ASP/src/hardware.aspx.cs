using Miletra.FeatureToggles;
using LS;
using LS.Core.Assets;
using LS.Core.Models;
using LS.Enums;
using LS.Infrastructure;
using LS.Infrastructure.Caching;
using LS.Models.Assets.Hardware;

public partial class hardware : PageBase
{
}
