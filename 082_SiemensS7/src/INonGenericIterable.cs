/// <summary>
/// Non-generic iterable returning an IModuleCursor; IIterable&lt;T&gt; shadows it with a typed
/// cursor.
/// </summary>
internal interface INonGenericIterable
{
    IModuleCursor GetEnumerator();
}
