namespace Miletra.Networking.RawSocket.BPF
{
    /// <summary>
    /// The short field names the filter builders of 101, 109 and 111 use (as in the kernel's struct sock_filter:
    /// code, jt, jf, k); they read and write the same fields, so the 8-byte layout the kernel reads is unchanged.
    /// </summary>
    public partial struct BpfInstruction
    {
        public byte Jt { readonly get => JumpIfTrue; set => JumpIfTrue = value; }
        public byte Jf { readonly get => JumpIfFalse; set => JumpIfFalse = value; }
        public uint K { readonly get => Constant; set => Constant = value; }
    }
}
