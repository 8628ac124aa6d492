// Stand-in for IIS Express, which serves the web console in the product (IIS Express cannot run here and Debian's
// xsp4 crashes on Mono 6.8). Like IIS Express it reads iisexpress.config: the site named "Miletra", the physical
// path of its root application (relative paths are taken from the config's folder) and the port of its http
// binding. It serves that folder with Mono's ASP.NET (System.Web) on 127.0.0.1 until stopped.
//   mono WebHost.exe [path/to/iisexpress.config] [--port N]      (--port overrides the binding's port)
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web.Hosting;
using System.Xml;

namespace Miletra.WebHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string configPath = "site/IISexpress/iisexpress.config";
            int? portOverride = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length) portOverride = int.Parse(args[++i]);
                else configPath = args[i];
            }

            var site = SiteConfig.Read(configPath);
            int port = portOverride ?? site.Port;
            // ASP.NET loads the host's types inside the site's application domain from the site's bin folder
            var bin = Path.Combine(site.PhysicalPath, "bin");
            Directory.CreateDirectory(bin);
            var self = typeof(Program).Assembly.Location;
            File.Copy(self, Path.Combine(bin, Path.GetFileName(self)), true);

            root = site.PhysicalPath;
            host = (RequestBroker)ApplicationHost.CreateApplicationHost(typeof(RequestBroker), "/", root);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            Console.WriteLine("Serving " + site.PhysicalPath + " on http://127.0.0.1:" + port + "/");
            while (listener.IsListening)
            {
                var context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
            return 0;
        }

        private static string root;
        private static RequestBroker host;
        private static readonly object hostLock = new object();

        // ASP.NET unloads the site's application domain when its files change (as under IIS Express): the next
        // request starts it again.
        private static Answer Process(RequestBroker broker, string verb, string path, string query, byte[] body, string[][] headers, HttpListenerRequest request)
        {
            try
            {
                return broker.Process(verb, path, query, body, headers, request.RemoteEndPoint.Address.ToString(), request.RemoteEndPoint.Port, request.LocalEndPoint.Port);
            }
            catch (AppDomainUnloadedException)
            {
                lock (hostLock)
                {
                    if (host == broker) host = (RequestBroker)ApplicationHost.CreateApplicationHost(typeof(RequestBroker), "/", root);
                    broker = host;
                }
                return broker.Process(verb, path, query, body, headers, request.RemoteEndPoint.Address.ToString(), request.RemoteEndPoint.Port, request.LocalEndPoint.Port);
            }
        }

        private static readonly string[] HiddenSegments = { "bin", "App_Code", "App_GlobalResources", "App_LocalResources", "App_WebReferences", "App_Data", "App_Browsers", "web.config" };

        private static void Serve(HttpListenerContext context)
        {
            try
            {
                var request = context.Request;
                var path = SitePaths.Resolve(root, request.Url.AbsolutePath, out bool folder);
                // IIS's hidden segments: the site's code, data (asset documents) and settings are never served
                if (path.Split('/').Any(s => HiddenSegments.Contains(s, StringComparer.OrdinalIgnoreCase)))
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    return;
                }
                if (folder && !path.EndsWith("/"))
                {
                    // IIS's courtesy redirect: a folder named without its trailing '/' moves to its '/' form
                    context.Response.Redirect(request.Url.GetLeftPart(UriPartial.Authority) + path + "/" + request.Url.Query);
                    context.Response.StatusCode = 301;
                    context.Response.Close();
                    return;
                }
                // IIS's default document: a folder's Default.aspx answers for the folder
                if (folder) path = SitePaths.Resolve(root, path + "Default.aspx", out _);
                byte[] body;
                using (var ms = new MemoryStream()) { request.InputStream.CopyTo(ms); body = ms.ToArray(); }
                var headers = new string[request.Headers.Count][];
                for (int i = 0; i < request.Headers.Count; i++) headers[i] = new[] { request.Headers.GetKey(i), request.Headers.Get(i) };
                var answer = Process(host, request.HttpMethod, path, request.Url.Query.TrimStart('?'), body, headers, request);
                var response = context.Response;
                response.StatusCode = answer.Status;
                foreach (var h in answer.Headers)
                {
                    if (string.Equals(h[0], "Content-Length", StringComparison.OrdinalIgnoreCase) || string.Equals(h[0], "Transfer-Encoding", StringComparison.OrdinalIgnoreCase)) continue;
                    if (string.Equals(h[0], "Content-Type", StringComparison.OrdinalIgnoreCase)) response.ContentType = h[1];
                    else response.Headers.Add(h[0], h[1]);
                }
                response.ContentLength64 = answer.Body.Length;
                response.OutputStream.Write(answer.Body, 0, answer.Body.Length);
                response.Close();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                try { context.Response.StatusCode = 500; context.Response.Close(); } catch { }
            }
        }
    }

    /// <summary>
    /// IIS matches a request's path without regard to case: the path takes the case of the file or folder of the
    /// site it names, else of the web.config handler path (httpHandlers) it names; a folder is a folder of the site
    /// or one a handler path lies in.
    /// </summary>
    public static class SitePaths
    {
        public static string Resolve(string root, string path, out bool folder)
        {
            var segments = path.Split('/');
            string dir = root;
            for (int i = 1; i < segments.Length && dir != null; i++)
            {
                if (segments[i].Length == 0) continue;
                var entry = Directory.Exists(dir) ? Directory.GetFileSystemEntries(dir).FirstOrDefault(e => Path.GetFileName(e) == segments[i])
                    ?? Directory.GetFileSystemEntries(dir).FirstOrDefault(e => string.Equals(Path.GetFileName(e), segments[i], StringComparison.OrdinalIgnoreCase)) : null;
                if (entry != null) segments[i] = Path.GetFileName(entry);
                dir = entry;
            }
            if (dir != null)
            {
                folder = Directory.Exists(dir);
                return string.Join("/", segments);
            }
            var handlers = HandlerPaths(root);
            var handler = handlers.FirstOrDefault(h => string.Equals(h, path, StringComparison.OrdinalIgnoreCase));
            var inFolder = handlers.FirstOrDefault(h => h.StartsWith(path.TrimEnd('/') + "/", StringComparison.OrdinalIgnoreCase));
            folder = handler == null && inFolder != null;
            return handler ?? (folder ? inFolder.Substring(0, path.TrimEnd('/').Length) + path.Substring(path.TrimEnd('/').Length) : path);
        }

        // the paths of web.config's handlers that name one page ("x.aspx" is the root's /x.aspx)
        private static string[] HandlerPaths(string root)
        {
            var config = Path.Combine(root, "web.config");
            if (!File.Exists(config)) return new string[0];
            var doc = new XmlDocument();
            doc.Load(config);
            return doc.SelectNodes("/configuration/system.web/httpHandlers/add/@path").Cast<XmlAttribute>()
                .Select(a => a.Value).Where(p => p.IndexOf('*') < 0 && p.IndexOf(',') < 0)
                .Select(p => p.StartsWith("/") ? p : "/" + p).ToArray();
        }
    }

    /// <summary>The site of iisexpress.config the host serves.</summary>
    public class SiteConfig
    {
        public string PhysicalPath;
        public int Port;

        public static SiteConfig Read(string configPath)
        {
            var doc = new XmlDocument();
            doc.Load(configPath);
            var site = (XmlElement)doc.SelectSingleNode("//system.applicationHost/sites/site[@name='Miletra']")
                       ?? throw new InvalidDataException("No site 'Miletra' in " + configPath);
            var dir = ((XmlElement)site.SelectSingleNode("application[@path='/']/virtualDirectory[@path='/']"))?.GetAttribute("physicalPath")
                      ?? throw new InvalidDataException("No root virtual directory for site 'Miletra'");
            var binding = ((XmlElement)site.SelectSingleNode("bindings/binding[@protocol='http']"))?.GetAttribute("bindingInformation")
                          ?? throw new InvalidDataException("No http binding for site 'Miletra'");
            // bindingInformation is address:port:host, e.g. "*:8181:"
            var parts = binding.Split(':');
            dir = dir.Replace('\\', Path.DirectorySeparatorChar);
            return new SiteConfig
            {
                PhysicalPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(configPath)), dir)),
                Port = int.Parse(parts[1]),
            };
        }
    }
}
