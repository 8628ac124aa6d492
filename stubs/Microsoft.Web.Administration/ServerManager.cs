// Stand-in for Microsoft.Web.Administration's ServerManager, Site and ObjectState (IIS administration, Windows only):
// the members its callers use, backed by an applicationHost.config-style file — the sites are its
// <system.applicationHost><sites><site name="…"> elements, and a site's run state is kept there in a "state" attribute
// (Started unless the file says Stopped). The file is the one given to the constructor, else the one named by the
// environment variable APPLICATIONHOST_CONFIG, else IIS's own path.
using System.Xml.Linq;

namespace Microsoft.Web.Administration;

public enum ObjectState
{
    Starting = 0,
    Started = 1,
    Stopping = 2,
    Stopped = 3,
    Unknown = 4
}

public sealed class ServerManager : IDisposable
{
    private readonly string _path;

    public ServerManager()
        : this(Environment.GetEnvironmentVariable("APPLICATIONHOST_CONFIG")
               ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "inetsrv", "config", "applicationHost.config"))
    {
    }

    public ServerManager(string applicationHostConfigurationPath) => _path = applicationHostConfigurationPath;

    public IReadOnlyList<Site> Sites
        => XDocument.Load(_path).Descendants("sites").Elements("site")
            .Select(site => new Site(_path, (string)site.Attribute("name"))).ToList();

    /// <summary>Start and Stop take effect at once, as in IIS; there is no pending configuration to write.</summary>
    public void CommitChanges()
    {
        if (!File.Exists(_path))
            throw new FileNotFoundException("The server configuration is missing.", _path);
    }

    public void Dispose()
    {
    }
}

public sealed class Site
{
    private readonly string _path;

    internal Site(string path, string name) => (_path, Name) = (path, name);

    public string Name { get; }

    public ObjectState State
        => Enum.TryParse<ObjectState>((string)Element(XDocument.Load(_path)).Attribute("state"), out var state) ? state : ObjectState.Started;

    public ObjectState Start() => SetState(ObjectState.Started);

    public ObjectState Stop() => SetState(ObjectState.Stopped);

    private ObjectState SetState(ObjectState state)
    {
        var document = XDocument.Load(_path);
        Element(document).SetAttributeValue("state", state.ToString());
        document.Save(_path);
        return state;
    }

    private XElement Element(XDocument document)
        => document.Descendants("sites").Elements("site").FirstOrDefault(s => (string)s.Attribute("name") == Name)
           ?? throw new InvalidOperationException($"The site {Name} no longer exists.");
}
