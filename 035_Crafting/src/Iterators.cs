/*
 * Three hand-built iterator state machines chained together. CountedSequence pulls from an endless
 * DoublingSequence and yields Count mixed values, and XorTransformSequence wraps a CountedSequence
 * sized by its Seed and yields at most seven further mixed values. Each class is both the sequence
 * and its own cursor, with these states: -2 is an unused sequence, 0 a freshly handed-out cursor,
 * 1 a cursor paused after a yield, -3 a cursor holding an inner cursor, and -1 a running or
 * finished one. GetEnumerator returns the object itself only when it is in state -2 on the
 * creating thread, and otherwise makes a fresh instance, so two enumerations never share fields.
 */
using System;
using System.Diagnostics;
using System.Threading;

internal static class Iterators {
	internal sealed class DoublingSequence : ITypedSequence <int>, ISequence, ITypedCursor <int>, IReleasable, ICursor {
		private int state;
		private int current;
		/// <summary>
		/// Recorded so that only the creating thread may reuse this object as its own cursor.
		/// </summary>
		private int threadId;
		private int value;
		[DebuggerHidden]
		public DoublingSequence (int state) {
			this.state = state;
			threadId = Thread.CurrentThread.ManagedThreadId;
		}
		[DebuggerHidden]
		void IReleasable.Release () {
			// Setting -2 makes any further MoveNext return false and lets GetEnumerator hand this
			// object out again.
			state = -2;
		}
		/// <summary>
		/// Yields 1, 2, 4, 8, 16, 32, then continues 5, 10, 20, 40 and on, because 64 is replaced
		/// by 5. It never ends by itself.
		/// </summary>
		bool ICursor.MoveNext () {
			switch (state) {
				case 0:
					state = -1;
					value = 1;
					break;
				case 1:
					state = -1;
					value += value;
					if (value == 64)
						value = 5;
					break;
				default:
					return false;
			}
			current = value;
			state = 1;
			return true;
		}
		[DebuggerHidden]
		int ITypedCursor <int>.Current () {
			return current;
		}
		[DebuggerHidden]
		void ICursor.Rewind () {
			// Rewinding isn't supported, so a new pass must come from GetEnumerator.
			throw new NotSupportedException ();
		}
		[DebuggerHidden]
		object ICursor.Current () {
			return current;
		}
		[DebuggerHidden]
		ITypedCursor <int> ITypedSequence <int>.GetEnumerator () {
			DoublingSequence result;
			if (state == -2 && threadId == Thread.CurrentThread.ManagedThreadId) {
				state = 0;
				result = this;
			} else
				result = new DoublingSequence (0);
			return result;
		}
		[DebuggerHidden]
		ICursor ISequence.GetCursor () {
			return ((ITypedSequence <int>) this).GetEnumerator ();
		}
	}
	internal sealed class XorTransformSequence : ITypedSequence <int>, ISequence, ITypedCursor <int>, IReleasable, ICursor {
		private int state;
		private int current;
		private int threadId;
		private int seedValue;
		/// <summary>
		/// Copied into seedValue by GetEnumerator. It sets both the inner CountedSequence's Count
		/// and the XOR mask applied to each value.
		/// </summary>
		public int Seed;
		private int remaining;
		private ITypedCursor <int> inner;
		[DebuggerHidden]
		public XorTransformSequence (int state) {
			this.state = state;
			threadId = Thread.CurrentThread.ManagedThreadId;
		}
		[DebuggerHidden]
		void IReleasable.Release () {
			int num = state;
			// Only states -3 and 1 own a live inner cursor, so only they release it.
			if (num == -3 || num == 1) {
				try {
				} finally {
					ReleaseInner ();
				}
			}
			inner = null;
			state = -2;
		}
		bool ICursor.MoveNext () {
			// Stays false if anything below throws, so the finally block releases the inner cursor
			// instead of leaving it open.
			bool completed = false;
			try {
				switch (state) {
					case 0:
						state = -1;
						// Caps output at seven values. Fewer come out when the inner sequence ends
						// first, e.g. a Seed of 3 gives three values.
						remaining = 7;
						// Created in state -2 on this thread, so its GetEnumerator returns this
						// same object rather than allocating another.
						CountedSequence counted = new CountedSequence (-2);
						counted.Count = seedValue;
						inner = ((ITypedSequence <int>) counted).GetEnumerator ();
						state = -3;
						break;
					case 1:
						state = -3;
						if (remaining == 0) {
							ReleaseInner ();
							completed = true;
							return false;
						}
						break;
					default:
						completed = true;
						return false;
				}
				if (inner.MoveNext ()) {
					int value = inner.Current () ^ seedValue;
					if ((value & 3) == 0)
						value ^= 2005660044;
					remaining = remaining - 1;
					// Tested after the first XOR may have changed the low bits, so one value can
					// receive both constants.
					if ((value & 15) == 0)
						value ^= -1189707964;
					current = value;
					state = 1;
					completed = true;
					return true;
				}
				ReleaseInner ();
				inner = null;
				completed = true;
				return false;
			} finally {
				if (!completed)
					((IReleasable) this).Release ();
			}
		}
		private void ReleaseInner () {
			state = -1;
			if (inner != null) {
				inner.Release ();
			}
		}
		[DebuggerHidden]
		int ITypedCursor <int>.Current () {
			return current;
		}
		[DebuggerHidden]
		void ICursor.Rewind () {
			throw new NotSupportedException ();
		}
		[DebuggerHidden]
		object ICursor.Current () {
			return current;
		}
		[DebuggerHidden]
		ITypedCursor <int> ITypedSequence <int>.GetEnumerator () {
			XorTransformSequence result;
			if (state == -2 && threadId == Thread.CurrentThread.ManagedThreadId) {
				state = 0;
				result = this;
			}
			else
				result = new XorTransformSequence (0);
			result.seedValue = Seed;
			return result;
		}
		[DebuggerHidden]
		ICursor ISequence.GetCursor () {
			return ((ITypedSequence <int>) this).GetEnumerator ();
		}
	}
	internal sealed class CountedSequence : ITypedSequence <int>, ISequence, ITypedCursor <int>, IReleasable, ICursor {
		private int state;
		private int current;
		private int threadId;
		/// <summary>
		/// Copied from Count by GetEnumerator and decremented before each value after the first, so
		/// a Count of n yields n values. With a Count of zero or less, it stops only once the
		/// decrement wraps back around to zero.
		/// </summary>
		private int remaining;
		public int Count;
		private int previous;
		private int value;
		private ITypedCursor <int> inner;
		private int innerValue;
		[DebuggerHidden]
		public CountedSequence (int state) {
			this.state = state;
			threadId = Thread.CurrentThread.ManagedThreadId;
		}
		[DebuggerHidden]
		void IReleasable.Release () {
			int num = state;
			if (num == -3 || num == 1) {
				try {
				} finally {
					ReleaseInner ();
				}
			}
			inner = null;
			state = -2;
		}
		bool ICursor.MoveNext () {
			bool completed = false;
			try {
				switch (state) {
					case 0:
						state = -1;
						previous = 0;
						value = 1;
						// The DoublingSequence is created in state -2, so its GetEnumerator
						// returns that same object.
						inner = ((ITypedSequence <int>) new DoublingSequence (-2)).GetEnumerator ();
						state = -3;
						break;
					case 1:
						state = -3;
						remaining--;
						if (remaining == 0) {
							ReleaseInner ();
							completed = true;
							return false;
						}
						int last = value;
						// Parses as (last + previous + remaining) XOR (the constant plus
						// innerValue). Here innerValue is the doubling value fetched on the
						// previous step, and previous then trails one value behind.
						value = last + previous + remaining ^ -1358275320 + innerValue;
						previous = last;
						break;
					default:
						completed = true;
						return false;
				}
				if (inner.MoveNext ()) {
					// Saved for the next step's mix, so the doubling value fetched now only
					// affects the following value.
					innerValue = inner.Current ();
					current = value;
					state = 1;
					completed = true;
					return true;
				}
				ReleaseInner ();
				inner = null;
				completed = true;
				return false;
			} finally {
				if (!completed)
					((IReleasable) this).Release ();
			}
		}
		private void ReleaseInner () {
			state = -1;
			if (inner != null) {
				inner.Release ();
			}
		}
		[DebuggerHidden]
		int ITypedCursor <int>.Current () {
			return current;
		}
		[DebuggerHidden]
		void ICursor.Rewind () {
			throw new NotSupportedException ();
		}
		[DebuggerHidden]
		object ICursor.Current () {
			return current;
		}
		[DebuggerHidden]
		ITypedCursor <int> ITypedSequence <int>.GetEnumerator () {
			CountedSequence result;
			if (state == -2 && threadId == Thread.CurrentThread.ManagedThreadId) {
				state = 0;
				result = this;
			} else
				result = new CountedSequence (0);
			// Each cursor gets its own countdown, so Count on the sequence object is read but
			// never changed.
			result.remaining = Count;
			return result;
		}
		[DebuggerHidden]
		ICursor ISequence.GetCursor () {
			return ((ITypedSequence <int>) this).GetEnumerator ();
		}
	}
}
