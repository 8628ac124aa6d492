// Stand-in for a Siemens S7 PLC, as a program: S7Plc DATA.json [--port N] (default 102); runs until stopped.
using Miletra.Stubs.S7Plc;

if (args.Length < 1)
{
    Console.Error.WriteLine("usage: S7Plc DATA.json [--port N]");
    return 2;
}

int portIndex = Array.IndexOf(args, "--port");
int port = portIndex >= 0 ? int.Parse(args[portIndex + 1]) : 102;
await using var server = new S7PlcServer(S7PlcData.Load(args[0]), port);
Console.WriteLine($"S7 PLC stand-in listening on 127.0.0.1:{server.Port}");
var stop = new TaskCompletionSource();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.TrySetResult(); };
AppDomain.CurrentDomain.ProcessExit += (_, _) => stop.TrySetResult();
await stop.Task;
return 0;
