namespace Miletra.Networking.RawSocket.BPF
{
    /// <summary>
    /// A BPF instruction.
    /// </summary>
    public partial struct BpfInstruction
    {
        /// <summary>
        /// The instruction opcode.
        /// </summary>
        public BpfOpcode Code;

        /// <summary>
        /// If predicate is true, jump this many instructions.
        /// </summary>
        public byte JumpIfTrue;

        /// <summary>
        /// If predicate is false, jump this many instructions.
        /// </summary>
        public byte JumpIfFalse;

        /// <summary>
        /// Generic value or jump offset for absolute packet load.
        /// </summary>
        public uint Constant;
    }
}
