/// <summary>
/// One module line of the rack configuration while it is parsed (SiemensRackReader), turned into a
/// SiemensS7Module by CreateFromSource. Columns: 0 rack, 1 slot, 2 module type, 4 width (the reader's
/// SetPoorConnector), 5 order number (SetHasErrorCode, whitespace stripped like the SZL order numbers).
/// </summary>
internal sealed class ModuleDraft
{
    private ushort slotNumber;
    private string route = string.Empty;
    private string? type;
    private ushort width;
    private string? partNumber;

    public void SetSlotNumber(ushort value) => slotNumber = value;

    public void SetAddress(string value) => route = value;

    public void SetType(string value) => type = value;

    public void SetPoorConnector(ushort value) => width = value;

    public void SetHasErrorCode(string value) => partNumber = value.Length == 0 ? null : value;

    public ushort GetModuleIndex() => slotNumber;

    public ushort GetWidth() => width;

    public string GetRoute() => route;

    public string? GetModel() => type;

    public string? GetPartNumber() => partNumber;
}
