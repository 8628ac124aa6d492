// The Google Admin stand-in as a program: `GoogleAdmin PUBLIC_KEY.pem DEVICES.json [PORT] [PAGE_SIZE]` serves the token endpoint
// (http://127.0.0.1:PORT/token, the token_uri the service-account key names) and the Chrome OS device list until stopped.
using GoogleAdmin;

if (args.Length < 2 || !File.Exists(args[0]) || !File.Exists(args[1]))
{
    Console.Error.WriteLine("usage: GoogleAdmin PUBLIC_KEY.pem DEVICES.json [PORT] [PAGE_SIZE]");
    return 2;
}
using var stub = new GoogleAdminStub(File.ReadAllText(args[0]), args[1], args.Length > 2 ? int.Parse(args[2]) : 0, args.Length > 3 ? int.Parse(args[3]) : 100);
Console.WriteLine($"Google Admin on {stub.BaseAddress} (token endpoint {stub.TokenUri})");
var stop = new TaskCompletionSource();
Console.CancelKeyPress += (_, e) => { e.Cancel = true; stop.TrySetResult(); };
AppDomain.CurrentDomain.ProcessExit += (_, _) => stop.TrySetResult();
await stop.Task;
return 0;
