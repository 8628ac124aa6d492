/*
 * Builds a three-stage chain of integer generators, each class serving as both its own enumerable
 * and its own enumerator and tracking progress in an integer state field. DoublingSequence
 * produces an endless series. AccumulatingSequence mixes each doubling value into its own running
 * values and stops after Count items. SeededSequence folds a seed into at most seven of those
 * items. Each stage creates its inner stage in its first MoveNext and disposes it when it runs
 * out, throws or is disposed. GetEnumerator returns the same object only while it is unused (state
 * -2) and asked for on the creating thread; otherwise it returns a fresh one.
 */
using System;
using System.Diagnostics;
using System.Threading;

internal static class IteratorHelpers
{
	/// <summary>
	/// Yields the lesser of seven and the number of items the inner sequence produces. For a Seed
	/// of 3 the inner sequence ends after three items, so three values come out. For a Seed of 10,
	/// output stops at seven.
	/// </summary>
	internal sealed class SeededSequence : IGenericEnumerable<int>, INonGenericEnumerable, IGenericEnumerator<int>, IDisposer, INonGenericEnumerator
	{
		/// <summary>
		/// -2 means an unused enumerable, 0 ready to start, -3 running with the inner enumerator
		/// open, 1 paused after a yield, and -1 running without a source or finished.
		/// </summary>
		private int state;

		private int current;

		private int initialThreadId;

		private int seed;

		public int Seed;

		/// <summary>
		/// Counts down from seven, once per yielded value.
		/// </summary>
		private int remaining;

		private IGenericEnumerator<int> source;

		[DebuggerHidden]
		public SeededSequence(int state)
		{
			this.state = state;
			initialThreadId = Thread.CurrentThread.ManagedThreadId;
		}

		[DebuggerHidden]
		void IDisposer.Dispose()
		{
			int currentState = state;
			// Only states -3 and 1 hold a live inner enumerator, so only they release it.
			// Resetting to -2 lets GetEnumerator on the creating thread reuse this object.
			if (currentState == -3 || currentState == 1)
			{
				try
				{
				}
				finally
				{
					ReleaseSource();
				}
			}
			source = null;
			state = -2;
		}

		bool INonGenericEnumerator.MoveNext()
		{
			try
			{
				switch (state)
				{
				case 0:
				{
					state = -1;
					remaining = 7;
					// Count is set before GetEnumerator because that call copies it into the inner
					// object's counter.
					IGenericEnumerable<int> sequence = new AccumulatingSequence(-2)
					{
						Count = seed
					};
					source = sequence.GetEnumerator();
					state = -3;
					break;
				}
				case 1:
					state = -3;
					// The cap is tested before the inner sequence is advanced, so after the
					// seventh value it is never pulled again.
					if (remaining == 0)
					{
						ReleaseSource();
						return false;
					}
					break;
				default:
					return false;
				}
				if (source.MoveNext())
				{
					// Example: an inner value of 1 with seed 3 gives 2. Its low two bits are not
					// both zero and 2 & 0xF is not zero, so 2 is yielded unchanged.
					int value = source.Current() ^ seed;
					if ((value & 3) == 0)
					{
						value ^= 2005660044;
					}
					remaining--;
					// This test sees the value after the first XOR may already have changed it.
					if ((value & 0xF) == 0)
					{
						value ^= -1189707964;
					}
					current = value;
					state = 1;
					return true;
				}
				// The inner sequence ended before the cap, so it is released and enumeration ends.
				ReleaseSource();
				source = null;
				return false;
			}
			catch
			{
				((IDisposer)this).Dispose();
				// Dispose above has already released the inner enumerator, so the rethrown
				// exception leaves nothing open.
				throw;
			}
		}

		private void ReleaseSource()
		{
			// Setting -1 first makes any later MoveNext fall to the default branch and return
			// false.
			state = -1;
			if (source != null)
			{
				source.Dispose();
			}
		}

		[DebuggerHidden]
		int IGenericEnumerator<int>.Current()
		{
			// Holds the value from the last successful MoveNext, which is 0 before the first.
			return current;
		}

		[DebuggerHidden]
		void INonGenericEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		[DebuggerHidden]
		object INonGenericEnumerator.Current()
		{
			return current;
		}

		[DebuggerHidden]
		IGenericEnumerator<int> IGenericEnumerable<int>.GetEnumerator()
		{
			SeededSequence sequence;
			if (state == -2 && initialThreadId == Thread.CurrentThread.ManagedThreadId)
			{
				state = 0;
				sequence = this;
			}
			else
			{
				sequence = new SeededSequence(0);
			}
			// Seed is copied at this point, so changing Seed later affects only enumerators
			// obtained afterwards.
			sequence.seed = Seed;
			return sequence;
		}

		[DebuggerHidden]
		INonGenericEnumerator INonGenericEnumerable.GetEnumerator2()
		{
			return ((IGenericEnumerable<int>)this).GetEnumerator();
		}
	}

	/// <summary>
	/// Yields 1, 2, 4, 8, 16, 32, then 5 in place of 64, then keeps doubling from 5 (10, 20, 40,
	/// …). It has no end condition, so its consumers must decide when to stop.
	/// </summary>
	internal sealed class DoublingSequence : IGenericEnumerable<int>, INonGenericEnumerable, IGenericEnumerator<int>, IDisposer, INonGenericEnumerator
	{
		private int state;

		private int current;

		private int initialThreadId;

		private int value;

		[DebuggerHidden]
		public DoublingSequence(int state)
		{
			this.state = state;
			initialThreadId = Thread.CurrentThread.ManagedThreadId;
		}

		[DebuggerHidden]
		void IDisposer.Dispose()
		{
			// There is no inner resource, so disposing only returns the object to the unused
			// state.
			state = -2;
		}

		bool INonGenericEnumerator.MoveNext()
		{
			switch (state)
			{
			case 0:
				state = -1;
				value = 1;
				break;
			case 1:
				state = -1;
				value += value;
				// Fires only once: after the switch to 5, every value is a multiple of 5 and
				// cannot equal 64.
				if (value == 64)
				{
					value = 5;
				}
				break;
			default:
				return false;
			}
			current = value;
			state = 1;
			return true;
		}

		[DebuggerHidden]
		int IGenericEnumerator<int>.Current()
		{
			return current;
		}

		[DebuggerHidden]
		void INonGenericEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		[DebuggerHidden]
		object INonGenericEnumerator.Current()
		{
			return current;
		}

		[DebuggerHidden]
		IGenericEnumerator<int> IGenericEnumerable<int>.GetEnumerator()
		{
			DoublingSequence sequence;
			if (state == -2 && initialThreadId == Thread.CurrentThread.ManagedThreadId)
			{
				state = 0;
				sequence = this;
			}
			else
			{
				sequence = new DoublingSequence(0);
			}
			return sequence;
		}

		[DebuggerHidden]
		INonGenericEnumerator INonGenericEnumerable.GetEnumerator2()
		{
			return ((IGenericEnumerable<int>)this).GetEnumerator();
		}
	}

	/// <summary>
	/// Yields Count values, starting with 1. Each later value is (last + previous + remaining) XOR
	/// (-1358275320 + step), where step is the doubling value read at the previous yield. Count
	/// must be at least 1 for the sequence to end: remaining is decremented before the zero test,
	/// so a Count of 0 or less never reaches zero, and the endless doubling source keeps it going.
	/// </summary>
	internal sealed class AccumulatingSequence : IGenericEnumerable<int>, INonGenericEnumerable, IGenericEnumerator<int>, IDisposer, INonGenericEnumerator
	{
		private int state;

		private int current;

		private int initialThreadId;

		/// <summary>
		/// Copied from Count by GetEnumerator.
		/// </summary>
		private int remaining;

		public int Count;

		private int previous;

		private int value;

		private IGenericEnumerator<int> source;

		/// <summary>
		/// The most recent value read from the doubling source.
		/// </summary>
		private int step;

		[DebuggerHidden]
		public AccumulatingSequence(int state)
		{
			this.state = state;
			initialThreadId = Thread.CurrentThread.ManagedThreadId;
		}

		[DebuggerHidden]
		void IDisposer.Dispose()
		{
			int currentState = state;
			if (currentState == -3 || currentState == 1)
			{
				try
				{
				}
				finally
				{
					ReleaseSource();
				}
			}
			source = null;
			state = -2;
		}

		bool INonGenericEnumerator.MoveNext()
		{
			try
			{
				switch (state)
				{
				case 0:
				{
					state = -1;
					previous = 0;
					value = 1;
					IGenericEnumerable<int> sequence = new DoublingSequence(-2);
					source = sequence.GetEnumerator();
					state = -3;
					break;
				}
				case 1:
				{
					state = -3;
					// Example with Count 3: the value 1 is yielded with remaining 3, then one
					// value each for remaining 2 and 1. On the next call remaining reaches 0 and
					// enumeration ends after three items.
					remaining--;
					if (remaining == 0)
					{
						ReleaseSource();
						return false;
					}
					int last = value;
					// Addition binds tighter than XOR, so the sum is formed first. For the second
					// item with Count 3, this gives (1 + 0 + 2) XOR (-1358275320 + 1).
					value = last + previous + remaining ^ (-1358275320 + step);
					previous = last;
					break;
				}
				default:
					return false;
				}
				if (source.MoveNext())
				{
					// step is read after value has been computed, so each value uses the step from
					// one call earlier.
					step = source.Current();
					current = value;
					state = 1;
					return true;
				}
				ReleaseSource();
				source = null;
				return false;
			}
			catch
			{
				((IDisposer)this).Dispose();
				throw;
			}
		}

		private void ReleaseSource()
		{
			state = -1;
			if (source != null)
			{
				source.Dispose();
			}
		}

		[DebuggerHidden]
		int IGenericEnumerator<int>.Current()
		{
			return current;
		}

		[DebuggerHidden]
		void INonGenericEnumerator.Reset()
		{
			throw new NotSupportedException();
		}

		[DebuggerHidden]
		object INonGenericEnumerator.Current()
		{
			return current;
		}

		[DebuggerHidden]
		IGenericEnumerator<int> IGenericEnumerable<int>.GetEnumerator()
		{
			AccumulatingSequence sequence;
			if (state == -2 && initialThreadId == Thread.CurrentThread.ManagedThreadId)
			{
				state = 0;
				sequence = this;
			}
			else
			{
				sequence = new AccumulatingSequence(0);
			}
			// Set Count before calling GetEnumerator, because it is copied here.
			sequence.remaining = Count;
			return sequence;
		}

		[DebuggerHidden]
		INonGenericEnumerator INonGenericEnumerable.GetEnumerator2()
		{
			return ((IGenericEnumerable<int>)this).GetEnumerator();
		}
	}
}
