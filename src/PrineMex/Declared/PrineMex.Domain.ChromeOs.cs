// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.Domain.ChromeOs;

public partial class ChromeOs
{
    public int Id { get; set; }
    public System.DateTime LastChanged { get; set; }
    public string Model { get; set; }
    public string OsVersion { get; set; }
}
