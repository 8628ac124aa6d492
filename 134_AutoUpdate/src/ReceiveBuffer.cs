/*
 * Holds a received byte segment with its UTC creation time.
 */
using System;

internal sealed class ReceiveBuffer {

    public Byte[] Data;

    public Int32 Offset;

    public Int32 Count;

    public DateTime Timestamp = DateTime.UtcNow.AddTicks(1);
}
