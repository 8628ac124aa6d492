/*
 * Presents one fixed item as a read-only list through the non-generic and generic collection
 * interfaces. Every member is an explicit interface implementation, so callers reach it only
 * through one of those interfaces. Count is always 1, the indexers accept only index 0, and every
 * mutating member throws NotSupportedException. Enumeration goes through a nested enumerator that
 * yields the item once.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Read-only list that holds exactly one item.
/// </summary>
internal sealed class SingleItemList<T> : IEnumerable, ICollection, IList, IEnumerable<T>, IReadOnlyCollection<T>,
    IReadOnlyList<T>, ICollection<T>, IList<T>
{
    /// <summary>
    /// Set once by the constructor; null is not rejected and then counts as the single element.
    /// </summary>
    private readonly T _item;

    public SingleItemList(T item)
    {
        _item = item;
    }

    /// <summary>
    /// Each call builds a new enumerator, so separate enumerations do not share a position.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator() => new SingleItemEnumerator(_item);

    int ICollection.Count => 1;

    bool ICollection.IsSynchronized => false;

    object ICollection.SyncRoot => this;

    /// <summary>
    /// Writes only the slot at index; Array.SetValue throws if index is out of range or the item
    /// cannot be stored in that array.
    /// </summary>
    void ICollection.CopyTo(Array array, int index) => array.SetValue(_item, index);

    object IList.this[int index]
    {
        get
        {
            if (index != 0)
                throw new IndexOutOfRangeException();

            return _item;
        }
        set => throw new NotSupportedException();
    }

    bool IList.IsFixedSize => true;

    bool IList.IsReadOnly => true;

    int IList.Add(object value) => throw new NotSupportedException();

    void IList.Clear() => throw new NotSupportedException();

    /// <summary>
    /// The cast to T throws for a value of another type, so here and in IndexOf only values of type
    /// T, or null when T is a reference type, yield false or -1.
    /// </summary>
    bool IList.Contains(object value) => EqualityComparer<T>.Default.Equals(_item, (T)value);

    int IList.IndexOf(object value) => EqualityComparer<T>.Default.Equals(_item, (T)value) ? 0 : -1;

    void IList.Insert(int index, object value) => throw new NotSupportedException();

    void IList.Remove(object value) => throw new NotSupportedException();

    void IList.RemoveAt(int index) => throw new NotSupportedException();

    IEnumerator<T> IEnumerable<T>.GetEnumerator() => new SingleItemEnumerator(_item);

    int IReadOnlyCollection<T>.Count => 1;

    T IReadOnlyList<T>.this[int index]
    {
        get
        {
            if (index != 0)
                throw new IndexOutOfRangeException();

            return _item;
        }
    }

    int ICollection<T>.Count => 1;

    bool ICollection<T>.IsReadOnly => true;

    void ICollection<T>.Add(T item) => throw new NotSupportedException();

    void ICollection<T>.Clear() => throw new NotSupportedException();

    bool ICollection<T>.Contains(T item) => EqualityComparer<T>.Default.Equals(_item, item);

    /// <summary>
    /// Copies just one element, so the array only needs room at arrayIndex.
    /// </summary>
    void ICollection<T>.CopyTo(T[] array, int arrayIndex) => array[arrayIndex] = _item;

    bool ICollection<T>.Remove(T item) => throw new NotSupportedException();

    T IList<T>.this[int index]
    {
        get
        {
            if (index != 0)
                throw new IndexOutOfRangeException();

            return _item;
        }
        set => throw new NotSupportedException();
    }

    int IList<T>.IndexOf(T item) => EqualityComparer<T>.Default.Equals(_item, item) ? 0 : -1;

    void IList<T>.Insert(int index, T item) => throw new NotSupportedException();

    void IList<T>.RemoveAt(int index) => throw new NotSupportedException();

    private sealed class SingleItemEnumerator : IDisposable, IEnumerator, IEnumerator<T>
    {
        private readonly T _item;
        /// <summary>
        /// False until the first MoveNext and set back to false by Reset; Current does not read it
        /// and returns the item in any state.
        /// </summary>
        private bool _moved;

        public SingleItemEnumerator(T item)
        {
            _item = item;
        }

        object IEnumerator.Current => _item;

        T IEnumerator<T>.Current => _item;

        /// <summary>
        /// Yields the item once: the first call returns true, later calls return false until Reset.
        /// </summary>
        bool IEnumerator.MoveNext()
        {
            if (_moved)
                return false;

            _moved = true;
            return true;
        }

        void IEnumerator.Reset()
        {
            _moved = false;
        }

        void IDisposable.Dispose()
        {
        }
    }
}
