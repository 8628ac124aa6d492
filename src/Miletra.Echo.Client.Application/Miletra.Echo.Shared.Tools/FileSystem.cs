namespace Miletra.Echo.Shared.Tools;

/// <summary>The agent's file access: System.IO.Abstractions' file system.</summary>
public class FileSystem : System.IO.Abstractions.FileSystem
{
}
