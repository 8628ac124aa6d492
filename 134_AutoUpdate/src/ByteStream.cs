/*
 * Abstract byte stream whose single-byte reads and writes go through the array-based Read and
 * Write. Dispose and Close both release resources through ReleaseResources.
 */
using System;

internal abstract class ByteStream: IDisposable {

    #region Methods, sorted in override-order

    public virtual int ReadByte() {
        Byte[] a = new Byte[1];
        // A zero-byte read signals end of stream as -1, so real bytes stay within 0 to 255.
        if ((Read(a, 0, 1) == 0)) {
            return -1;
        }
        return a[0];
    }

    public abstract Boolean CanRead();

    public abstract Boolean CanSeek();

    public abstract Boolean CanWrite();

    public abstract Int64 Length();

    public abstract Int64 Position();

    public abstract void Position(Int64 P_0);

    public abstract void Flush();

    public abstract Int64 Seek(Int64 P_0, Int32 P_1);

    public abstract void SetLength(Int64 P_0);

    public virtual void WriteByte(Byte a) {
        Byte[] b = new Byte[1];
        b[0] = (Byte)a;
        Write(b, 0, 1);
    }

    public virtual void Close() {
        ReleaseResources(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Does nothing by default; subclasses that hold resources override it and receive true from
    /// Close.
    /// </summary>
    protected virtual void ReleaseResources(Boolean a) {
    }

    public abstract Int32 Read(Byte[] P_0, Int32 P_1, Int32 P_2);

    public abstract void Write(Byte[] P_0, Int32 P_1, Int32 P_2);

    public void Dispose() {
        Close();
    }

    #endregion
}
