// Stand-in for IIS Express (see Program.cs): lives in the site's application domain and runs one request through
// ASP.NET (HttpRuntime.ProcessRequest) with a worker request built from what the listener received.
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Hosting;

namespace Miletra.WebHost
{
    [Serializable]
    public class Answer
    {
        public int Status;
        public List<string[]> Headers = new List<string[]>();
        public byte[] Body;
    }

    public class RequestBroker : MarshalByRefObject
    {
        public override object InitializeLifetimeService() => null;

        public RequestBroker() => HostingEnvironment.RegisterVirtualPathProvider(new CaseInsensitivePaths());

        public Answer Process(string verb, string path, string query, byte[] body, string[][] headers, string remoteAddress, int remotePort, int localPort)
        {
            using (var output = new MemoryStream())
            {
                var writer = new StreamWriter(output);
                var wr = new WorkerRequest(verb, path, query, body, headers, remoteAddress, remotePort, localPort, writer);
                HttpRuntime.ProcessRequest(wr);
                wr.Done.WaitOne();
                writer.Flush();
                return new Answer { Status = wr.Status, Headers = wr.ResponseHeaders, Body = wr.ResponseBody.ToArray() };
            }
        }
    }

    /// <summary>IIS finds a page a page runs (Server.Execute) without regard to case, as it does a request's path (SitePaths).</summary>
    public class CaseInsensitivePaths : VirtualPathProvider
    {
        public static string Site(string virtualPath)
        {
            var path = VirtualPathUtility.ToAbsolute(virtualPath);
            var root = HttpRuntime.AppDomainAppPath.TrimEnd('/');
            return File.Exists(root + path) || Directory.Exists(root + path) ? virtualPath : SitePaths.Resolve(root, path, out _);
        }

        public override bool FileExists(string virtualPath) => Previous.FileExists(Site(virtualPath));
        public override VirtualFile GetFile(string virtualPath) => Previous.GetFile(Site(virtualPath));
        public override bool DirectoryExists(string virtualDir) => Previous.DirectoryExists(Site(virtualDir));
    }

    public class WorkerRequest : SimpleWorkerRequest
    {
        private readonly string _verb, _path, _query, _remoteAddress;
        private readonly byte[] _body;
        private readonly string[][] _headers;
        private readonly int _remotePort, _localPort;
        public readonly System.Threading.ManualResetEvent Done = new System.Threading.ManualResetEvent(false);
        public int Status = 200;
        public List<string[]> ResponseHeaders = new List<string[]>();
        public MemoryStream ResponseBody = new MemoryStream();

        public WorkerRequest(string verb, string path, string query, byte[] body, string[][] headers, string remoteAddress, int remotePort, int localPort, TextWriter output)
            : base(path.TrimStart('/'), query, output)
        {
            _verb = verb; _path = path; _query = query; _body = body; _headers = headers;
            _remoteAddress = remoteAddress; _remotePort = remotePort; _localPort = localPort;
        }

        public override string GetHttpVerbName() => _verb;
        public override string GetUriPath() => _path;
        // the whole path names the file (SimpleWorkerRequest would take a page in a subfolder for folder + path info)
        public override string GetFilePath() => _path;
        public override string GetPathInfo() => "";
        public override string MapPath(string virtualPath) => base.MapPath(CaseInsensitivePaths.Site(virtualPath));
        public override string GetFilePathTranslated() => Path.Combine(HttpRuntime.AppDomainAppPath, _path.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
        public override string GetRawUrl() => string.IsNullOrEmpty(_query) ? _path : _path + "?" + _query;
        public override string GetQueryString() => _query;
        public override string GetRemoteAddress() => _remoteAddress;
        public override int GetRemotePort() => _remotePort;
        public override string GetLocalAddress() => "127.0.0.1";
        public override int GetLocalPort() => _localPort;
        public override string GetServerName() => "127.0.0.1";
        public override byte[] GetPreloadedEntityBody() => _body;
        public override bool IsEntireEntityBodyIsPreloaded() => true;
        public override int GetPreloadedEntityBodyLength() => _body.Length;
        public override int GetTotalEntityBodyLength() => _body.Length;

        public override string GetKnownRequestHeader(int index)
        {
            var name = GetKnownRequestHeaderName(index);
            foreach (var h in _headers) if (string.Equals(h[0], name, StringComparison.OrdinalIgnoreCase)) return h[1];
            return null;
        }

        public override string GetUnknownRequestHeader(string name)
        {
            foreach (var h in _headers) if (string.Equals(h[0], name, StringComparison.OrdinalIgnoreCase)) return h[1];
            return null;
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            var list = new List<string[]>();
            foreach (var h in _headers) if (GetKnownRequestHeaderIndex(h[0]) < 0) list.Add(h);
            return list.ToArray();
        }

        public override void SendStatus(int statusCode, string statusDescription) => Status = statusCode;
        public override void SendKnownResponseHeader(int index, string value) => ResponseHeaders.Add(new[] { GetKnownResponseHeaderName(index), value });
        public override void SendUnknownResponseHeader(string name, string value) => ResponseHeaders.Add(new[] { name, value });
        public override void SendResponseFromMemory(byte[] data, int length) => ResponseBody.Write(data, 0, length);
        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var f = File.OpenRead(filename))
            {
                f.Seek(offset, SeekOrigin.Begin);
                var buffer = new byte[length < 0 ? f.Length - offset : length];
                int read = f.Read(buffer, 0, buffer.Length);
                ResponseBody.Write(buffer, 0, read);
            }
        }
        public override void EndOfRequest() => Done.Set();
        // Mono's error pages end with a final flush and no EndOfRequest
        public override void FlushResponse(bool finalFlush) { if (finalFlush) Done.Set(); }
    }
}
