// Stand-in for the obfuscator's method-body invoker (134's Encryption classes call ResourceLoader.GetInvoker().Invoke/Execute
// in place of their hidden bodies). Hidden code is not decoded or rewritten: every call stops with the id of the hidden body.
using System.IO;

internal static class ResourceLoader
{
    public static ResourceInvoker GetInvoker() => new();

    public static Stream GetResourceStream() => Stream.Null;
}

internal sealed class ResourceInvoker
{
    public object Invoke(Stream resource, string id, object[] args) =>
        throw new NotSupportedException($"hidden code {id}: its body is not in the repository");

    public void Execute(Stream resource, string id, object[] args) => Invoke(resource, id, args);
}
