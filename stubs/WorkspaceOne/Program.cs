// The Workspace ONE UEM (AirWatch) API stand-in as a program: `WorkspaceOne DATA_FILE [PORT]` serves the environment in the JSON
// file (samples/environment.json) on http://127.0.0.1:PORT (19900) until it is stopped.
using System.Runtime.InteropServices;
using WorkspaceOne;

if (args.Length < 1 || !File.Exists(args[0]))
{
    Console.Error.WriteLine("usage: WorkspaceOne DATA_FILE [PORT]");
    return 2;
}
await using (var api = new WorkspaceOneStub(Path.GetFullPath(args[0]), args.Length > 1 ? int.Parse(args[1]) : 19900))
{
    Console.WriteLine($"Workspace ONE UEM API on {api.BaseAddress} from {Path.GetFullPath(args[0])}");
    var stop = new TaskCompletionSource();
    using var interrupt = PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; stop.TrySetResult(); });
    using var terminate = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.TrySetResult(); });
    await stop.Task;
}
return 0;
