// WR-8: the markers the newer page compiler puts on generated page classes (083's notification pages); they carry no
// data and nothing reads them.
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class)] internal sealed class FileLevelTemplateControlAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] internal sealed class TemplateControlAttribute : Attribute { }
}
