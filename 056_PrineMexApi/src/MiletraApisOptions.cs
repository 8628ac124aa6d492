/*
 * Holds the API listen port, which defaults to 9524.
 */
namespace PrineMex.Api;

public class MiletraApisOptions
{
    public int ListenPort { get; set; } = DefaultListenPort;

    public const int DefaultListenPort = 9524;
}
