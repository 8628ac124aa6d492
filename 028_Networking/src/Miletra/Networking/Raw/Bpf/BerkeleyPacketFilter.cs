/*
 * Describes classic Berkeley Packet Filter programs. Each BpfInstruction holds an opcode, two jump
 * offsets and a constant. SockFprog carries the instruction count plus a pointer to a native array
 * of those instructions for the kernel.
 */
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace Miletra.Networking.Raw.Bpf;

public struct BpfInstruction
{
    public BpfOpcode Code;
    public byte Jt;
    public byte Jf;
    public uint K;
}
        
/// <summary>
/// Values are bit fields that are OR-ed together, which is why several names share a number; for
/// example BPF_LD | BPF_H | BPF_ABS gives 0x28.
/// </summary>
[Flags]
public enum BpfOpcode : ushort
{
    BPF_LD = 0x00,
    BPF_LDX = 0x01,
    BPF_ST = 0x02,
    BPF_STX = 0x03,
    BPF_ALU = 0x04,
    BPF_JMP = 0x05,
    BPF_RET = 0x06,
    BPF_MISC = 0x07,

    BPF_W = 0x00,
    BPF_H = 0x08,
    BPF_B = 0x10,

    BPF_IMM = 0x00,
    BPF_ABS = 0x20,
    BPF_IND = 0x40,
    BPF_MEM = 0x60,
    BPF_LEN = 0x80,
    BPF_MSH = 0xa0,

    BPF_K = 0x00,
    BPF_X = 0x08,

    BPF_ADD = 0x00,
    BPF_SUB = 0x10,
    BPF_MUL = 0x20,
    BPF_DIV = 0x30,
    BPF_OR = 0x40,
    BPF_AND = 0x50,
    BPF_LSH = 0x60,
    BPF_RSH = 0x70,
    BPF_NEG = 0x80,
    BPF_MOD = 0x90,
    BPF_XOR = 0xa0,

    BPF_JA = 0x00,
    BPF_JEQ = 0x10,
    BPF_JGT = 0x20,
    BPF_JGE = 0x30,
    BPF_JSET = 0x40
}

/* ptr to filter program */
[StructLayout(LayoutKind.Sequential)]
internal struct SockFprog
{
    public ushort Length;
    public IntPtr Filter;
}
