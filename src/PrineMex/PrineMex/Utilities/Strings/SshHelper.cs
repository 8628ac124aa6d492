namespace PrineMex.Utilities.Strings;

public class SshHelper
{
    public Rebex.Net.Ssh CreateNewSsh() => new();
}
