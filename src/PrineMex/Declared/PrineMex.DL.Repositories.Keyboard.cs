// Declared for the callers in 128_PrineMex; bodies not yet written throw NotImplementedException.
namespace PrineMex.DL.Repositories.Keyboard;

public partial class KeyboardLayoutRepository : PrineMex.IDL.Keyboard.IKeyboardLayoutRepository
{
    public void AddAndSave(PrineMex.Domain.Keyboard.KeyboardLayout arg0, PrineMex.DL.DatabaseContext context) => throw new NotImplementedException();
    public System.Collections.Generic.IEnumerable<PrineMex.Domain.Keyboard.KeyboardLayout> GetAllAsNoTracking(PrineMex.DL.DatabaseContext context) => throw new NotImplementedException();
}

public partial class KeyboardRepository : PrineMex.IDL.Keyboard.IKeyboardRepository
{
    public System.Collections.Generic.IEnumerable<string> GetMissingLayouts(PrineMex.DL.DatabaseContext context, System.Collections.Generic.IEnumerable<string> knownLayouts) => throw new NotImplementedException();
}
