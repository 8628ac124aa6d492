/*
 * Exposes a T array through the generic, non-generic and read-only list and collection interfaces,
 * every member implemented explicitly so it is only reachable through an interface reference.
 * Reads, counts, searches, copies and enumeration go straight to the wrapped array, while each
 * member that would add, remove, clear, insert or assign an element throws NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class ReadOnlyArrayWrapper<T> : IList, ICollection, IEnumerable, IList<T>, ICollection<T>, IEnumerable<T>, IReadOnlyList<T>, IReadOnlyCollection<T>
{
    /// <summary>
    /// Holds the same array instance given to the constructor, not a copy, so writes made by anyone
    /// still holding that array show through the wrapper.
    /// </summary>
    private readonly T[] items;
    public ReadOnlyArrayWrapper(T[] e)
    {
        items = e;
    }
    IEnumerator IEnumerable.GetEnumerator()
    {
        return ((IEnumerable)items).GetEnumerator();
    }
    int ICollection.Count
    {
        get
        {
            return items.Length;
        }
    }
    bool ICollection.IsSynchronized
    {
        get
        {
            return false;
        }
    }
    /// <summary>
    /// Hands out the wrapper itself as the lock object; since IsSynchronized is false, callers must
    /// lock on it themselves.
    /// </summary>
    object ICollection.SyncRoot
    {
        get
        {
            return this;
        }
    }
    /// <summary>
    /// Delegates to the array, so bounds and element-type checks on the target are the array's own.
    /// </summary>
    void ICollection.CopyTo(Array e, int i)
    {
        ((ICollection)items).CopyTo(e, i);
    }
    /// <summary>
    /// Reads use plain array indexing, so an index outside 0 to Length minus 1 throws
    /// IndexOutOfRangeException.
    /// </summary>
    object IList.this[int e]
    {
        get
        {
            return items[e];
        }
        set
        {
            throw new NotSupportedException();
        }
    }
    /// <summary>
    /// Reports fixed size and read-only together, matching the throwing mutators below.
    /// </summary>
    bool IList.IsFixedSize
    {
        get
        {
            return true;
        }
    }
    bool IList.IsReadOnly
    {
        get
        {
            return true;
        }
    }
    int IList.Add(object e)
    {
        throw new NotSupportedException();
    }
    void IList.Clear()
    {
        throw new NotSupportedException();
    }
    bool IList.Contains(object e)
    {
        return ((IList)items).Contains(e);
    }
    int IList.IndexOf(object e)
    {
        return ((IList)items).IndexOf(e);
    }
    void IList.Insert(int e, object i)
    {
        throw new NotSupportedException();
    }
    void IList.Remove(object e)
    {
        throw new NotSupportedException();
    }
    void IList.RemoveAt(int e)
    {
        throw new NotSupportedException();
    }
    IEnumerator<T> IEnumerable<T>.GetEnumerator()
    {
        return ((IEnumerable<T>)items).GetEnumerator();
    }
    int IReadOnlyCollection<T>.Count
    {
        get
        {
            return items.Length;
        }
    }
    T IReadOnlyList<T>.this[int e]
    {
        get
        {
            return items[e];
        }
    }
    int ICollection<T>.Count
    {
        get
        {
            return items.Length;
        }
    }
    bool ICollection<T>.IsReadOnly
    {
        get
        {
            return true;
        }
    }
    void ICollection<T>.Add(T e)
    {
        throw new NotSupportedException();
    }
    void ICollection<T>.Clear()
    {
        throw new NotSupportedException();
    }
    /// <summary>
    /// Equality follows the array's own search, using the default comparer for T.
    /// </summary>
    bool ICollection<T>.Contains(T e)
    {
        return ((ICollection<T>)items).Contains(e);
    }
    void ICollection<T>.CopyTo(T[] e, int i)
    {
        ((ICollection<T>)items).CopyTo(e, i);
    }
    bool ICollection<T>.Remove(T e)
    {
        throw new NotSupportedException();
    }
    T IList<T>.this[int e]
    {
        get
        {
            return items[e];
        }
        set
        {
            throw new NotSupportedException();
        }
    }
    /// <summary>
    /// Returns -1 when the element is absent, as the array does.
    /// </summary>
    int IList<T>.IndexOf(T e)
    {
        return ((IList<T>)items).IndexOf(e);
    }
    void IList<T>.Insert(int e, T i)
    {
        throw new NotSupportedException();
    }
    void IList<T>.RemoveAt(int e)
    {
        throw new NotSupportedException();
    }
}
