// The warranty sites stand-in as a program: `WarrantySites DATA_FOLDER [PORT]` serves the sites on https://127.0.0.1:PORT (5443)
// from the folder's JSON files (samples/), with a certificate for 127.0.0.1 from a local CA that it trusts in the current user's
// Root store while it runs (the scraper keeps .NET's certificate validation), so a scanning service run by the same user accepts it.
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using WarrantySites;

if (args.Length < 1 || !Directory.Exists(args[0]))
{
    Console.Error.WriteLine("usage: WarrantySites DATA_FOLDER [PORT]");
    return 2;
}
var (ca, certificate) = VCenter.LocalCa.Create(IPAddress.Loopback);
using (var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser)) { store.Open(OpenFlags.ReadWrite); store.Add(ca); }
try
{
    await using var sites = new WarrantySitesStub(args[0], certificate, args.Length > 1 ? int.Parse(args[1]) : 5443);
    Console.WriteLine($"Warranty sites on {sites.BaseAddress} from {Path.GetFullPath(args[0])}");
    // Ctrl+C or a stop ends the program here, so that the CA leaves the store
    var stop = new TaskCompletionSource();
    using var interrupt = PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; stop.TrySetResult(); });
    using var terminate = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.TrySetResult(); });
    await stop.Task;
}
finally
{
    using var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
    store.Open(OpenFlags.ReadWrite);
    store.Remove(ca);
}
return 0;
