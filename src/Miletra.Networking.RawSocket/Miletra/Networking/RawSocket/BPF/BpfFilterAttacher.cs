using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace Miletra.Networking.RawSocket.BPF;

/// <summary>
/// Attaches a classic BPF program to a Linux socket (setsockopt SOL_SOCKET / SO_ATTACH_FILTER with a struct
/// sock_fprog pointing at the instructions); the kernel copies the program, so the pin lasts for the call only.
/// </summary>
internal static class BpfFilterAttacher
{
    private const int SolSocket = 1;
    private const int SoAttachFilter = 26;

    [StructLayout(LayoutKind.Sequential)]
    private struct SockFprog
    {
        public ushort Length;
        public IntPtr Filter;
    }

    public static unsafe void Attach(Socket socket, List<BpfInstruction> instructions)
    {
        if (instructions.Count > ushort.MaxValue)
            throw new ArgumentException("A BPF program holds at most 65535 instructions.", nameof(instructions));

        BpfInstruction[] program = instructions.ToArray();
        fixed (BpfInstruction* filter = program)
        {
            var fprog = new SockFprog { Length = (ushort)program.Length, Filter = (IntPtr)filter };
            socket.SetRawSocketOption(SolSocket, SoAttachFilter, new ReadOnlySpan<byte>(&fprog, sizeof(SockFprog)));
        }
    }
}
