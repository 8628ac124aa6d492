/// <summary>Base of the pages whose dialogs render themselves (the credentials actions, which name it without a using of LS): a
/// NoViewStatePage.</summary>
public class LSPage : LS.NoViewStatePage { }
