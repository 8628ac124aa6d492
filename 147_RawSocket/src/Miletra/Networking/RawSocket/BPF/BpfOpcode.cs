using System;

namespace Miletra.Networking.RawSocket.BPF
{
    /// <summary>
    /// Represents BPF opcodes for program instructions.
    /// </summary>
    [Flags]
    public enum BpfOpcode : ushort
    {
        /// <summary>
        /// Load instruction.
        /// </summary>
        BPF_LD = 0x00,

        /// <summary>
        /// Load XReg instruction.
        /// </summary>
        BPF_LDX = 0x01,

        /// <summary>
        /// Store instruction.
        /// </summary>
        BPF_ST = 0x02,

        /// <summary>
        /// Store XReg instruction.
        /// </summary>
        BPF_STX = 0x03,

        /// <summary>
        /// Arithmetic operation instruction.
        /// </summary>
        BPF_ALU = 0x04,

        /// <summary>
        /// Jump instruction.
        /// </summary>
        BPF_JMP = 0x05,

        /// <summary>
        /// Return instruction.
        /// </summary>
        BPF_RET = 0x06,

        /// <summary>
        /// Misc (TAX/TXA) instruction.
        /// </summary>
        BPF_MISC = 0x07,

        /// <summary>
        /// Word size.
        /// </summary>
        BPF_W = 0x00,

        /// <summary>
        /// Half-word size.
        /// </summary>
        BPF_H = 0x08,

        /// <summary>
        /// Byte size.
        /// </summary>
        BPF_B = 0x10,

        /// <summary>
        /// Immediate mode.
        /// </summary>
        BPF_IMM = 0x00,

        /// <summary>
        /// Absolute address mode.
        /// </summary>
        BPF_ABS = 0x20,

        /// <summary>
        /// Indirect addressing mode.
        /// </summary>
        BPF_IND = 0x40,

        /// <summary>
        /// Memory addressing mode.
        /// </summary>
        BPF_MEM = 0x60,

        /// <summary>
        /// Length addressing mode.
        /// </summary>
        BPF_LEN = 0x80,

        /// <summary>
        /// MSH addressing mode.
        /// The `msh` addressing mode is specifically designed for network protocol headers (like IPv4, TCP, UDP, ICMP),
        /// where you often need to extract a header length field, which is typically a few bits (e.g., 4 bits) located at a
        /// fixed offset in the packet.
        /// </summary>
        BPF_MSH = 0xa0,

        /// <summary>
        /// Operand source: immediate value.
        /// </summary>
        BPF_K = 0x00,

        /// <summary>
        /// Operand source: X register.
        /// </summary>
        BPF_X = 0x08,

        /// <summary>
        /// Addition operation.
        /// </summary>
        BPF_ADD = 0x00,

        /// <summary>
        /// Subtraction operation.
        /// </summary>
        BPF_SUB = 0x10,

        /// <summary>
        /// Multiplication operation.
        /// </summary>
        BPF_MUL = 0x20,

        /// <summary>
        /// Division operation.
        /// </summary>
        BPF_DIV = 0x30,

        /// <summary>
        /// Bitwise OR operation.
        /// </summary>
        BPF_OR = 0x40,

        /// <summary>
        /// Bitwise AND operation.
        /// </summary>
        BPF_AND = 0x50,

        /// <summary>
        /// Shift left operation.
        /// </summary>
        BPF_LSH = 0x60,

        /// <summary>
        /// Shift right operation.
        /// </summary>
        BPF_RSH = 0x70,

        /// <summary>
        /// Negation operation.
        /// </summary>
        BPF_NEG = 0x80,

        /// <summary>
        /// Modulo operation.
        /// </summary>
        BPF_MOD = 0x90,

        /// <summary>
        /// Bitwise XOR operation.
        /// </summary>
        BPF_XOR = 0xa0,

        /// <summary>
        /// Unconditional jump.
        /// </summary>
        BPF_JA = 0x00,

        /// <summary>
        /// Jump if equal.
        /// </summary>
        BPF_JEQ = 0x10,

        /// <summary>
        /// Jump if greater than.
        /// </summary>
        BPF_JGT = 0x20,

        /// <summary>
        /// Jump if greater than or equal.
        /// </summary>
        BPF_JGE = 0x30,

        /// <summary>
        /// Jump if bit set.
        /// </summary>
        BPF_JSET = 0x40,

        // The other spellings callers use (101: class/size/mode/op names; 109: whole-instruction names).
        LD = BPF_LD, W = BPF_W, B = BPF_B, ABS = BPF_ABS, K = BPF_K,
        JMP = BPF_JMP, JEQ = BPF_JEQ, RET = BPF_RET,
        LDHa = BPF_LD | BPF_H | BPF_ABS,
        LDBa = BPF_LD | BPF_B | BPF_ABS,
        Jeq = BPF_JMP | BPF_JEQ | BPF_K,
        Ret = BPF_RET | BPF_K,
    }
}
