// WR-8: the markers the newer page compiler puts on generated page classes (083's notification pages); they carry no
// data and nothing reads them.
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class)] internal sealed class FileLevelTemplateControlAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] internal sealed class TemplateControlAttribute : Attribute { }
}
// WR-13: the same markers on the agent group actions' generated class (080 scanning_echo_echoactions_aspx)
namespace System.Web.Compilation
{
    [AttributeUsage(AttributeTargets.Class)] internal sealed class FileLevelPageControlBuilderAttribute : Attribute { public FileLevelPageControlBuilderAttribute(Type type) { } }
}
namespace System.Web.UI
{
    [AttributeUsage(AttributeTargets.Class)] internal sealed class WebPageVirtualPathAttribute : Attribute { public WebPageVirtualPathAttribute(string path) { } }
}
