/*
 * Plain settable holder for a cloud configuration id and its region name.
 */
namespace Miletra.OnPremise.AutoUpdate.Domain.Migration;

public class CloudConfiguration
{
    public int CloudConfigurationId { get; set; }
    public string Region { get; set; }
}
