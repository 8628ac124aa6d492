/*
 * Implements handlers for a stack-based interpreter that runs IL-style operations through
 * reflection. Most static handlers receive the machine and an operand, take their inputs through
 * dfn (and ddx for indices), and hand results to dei. Each value reports a numeric tag from zh(),
 * and shifts, comparisons and conversions use that tag to choose how to read it; tag 19 values are
 * first narrowed through Convert, or through their enum underlying type, and the call is then
 * retried. Stores go through StoreToReference, which dispatches on the reference's tag. Calls are
 * resolved by token or by generic binding, then run through InvokeMethod or through delegates that
 * CreateInvoker compiles. Nested code bodies are decoded and pushed as frames onto a frame stack
 * that is created on first use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;

internal sealed partial class dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd
{
	/// <summary>
	/// Resolves the field from the operand's token through doh. A target that is a k is first
	/// dereferenced through dkx, so a field can be read through either a value or a reference to
	/// one. A null instance raises NullReferenceException here, instead of the TargetException that
	/// FieldInfo.GetValue would throw.
	/// </summary>
	private static void LoadField(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		int token = ((c)operand).lk();
		FieldInfo field = machine.doh(token);
		bo target = machine.dfn();
		k reference = target as k;
		if (reference != null)
		{
			target = machine.dkx(reference);
		}
		object instance = target.__nf5962270e2e8e1553321633f();
		if (instance == null)
		{
			throw new NullReferenceException();
		}
		machine.dei(bo.zk(field.GetValue(instance), field.FieldType));
	}

	/// <summary>
	/// When dbp is set, the method is looked up on that type by the same name and the exact
	/// parameter types. If that lookup fails, the token-resolved method is kept. dbp is cleared in
	/// either case, so it affects only this one call.
	/// </summary>
	private void CallConstrained(bo operand)
	{
		MethodBase method = dnf(((c)operand).lk());
		if (dbp != null)
		{
			ParameterInfo[] parameters = method.GetParameters();
			Type[] parameterTypes = new Type[parameters.Length];
			int index = 0;
			foreach (ParameterInfo parameter in parameters)
			{
				parameterTypes[index++] = parameter.ParameterType;
			}
			MethodInfo constrainedMethod = dbp.GetMethod(method.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod | BindingFlags.GetProperty | BindingFlags.SetProperty, null, parameterTypes, null);
			if (constrainedMethod != null)
			{
				method = constrainedMethod;
			}
			dbp = null;
		}
		dps(method, true);
	}

	/// <summary>
	/// dfn is called for the value, then ddx for the index, then dfn for the array, so the array
	/// must be the deepest of the three operands. Only int[] and uint[] get typed direct writes;
	/// enum arrays go to dfr with their own element type, and every other element type goes to dfr
	/// as int.
	/// </summary>
	private static void StoreElementInt32(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		object value = machine.dfn().__nf5962270e2e8e1553321633f();
		long index = machine.ddx();
		Array array = (Array)machine.dfn().__nf5962270e2e8e1553321633f();
		Type elementType = array.GetType().GetElementType();
		if (elementType == typeof(int))
		{
			bo converted = bo.zk(value, typeof(int));
			((int[])array)[index] = (int)converted.__nf5962270e2e8e1553321633f();
			return;
		}
		if (elementType == typeof(uint))
		{
			bo converted = bo.zk(value, typeof(uint));
			((uint[])array)[index] = (uint)converted.__nf5962270e2e8e1553321633f();
			return;
		}
		if (elementType.IsEnum)
		{
			machine.dfr(elementType, value, index, array);
			return;
		}
		machine.dfr(typeof(int), value, index, array);
	}

	/// <summary>
	/// dlp is read before the body is decoded, so frame.drc keeps the outer position. The frame's
	/// reader wraps a new stream over the decoded bytes, so reads inside the frame come from the
	/// body and not from the outer stream. GetFrameStack creates the root frame on first use, which
	/// places the outer reader beneath this frame.
	/// </summary>
	private static void PushCodeFrame(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		y header = dot(machine);
		bt stream = machine.dbl.aqc();
		long position = machine.dlp();
		cb decoder = new cb(header.__n3452210748f69119da67f4cf(), header.__ne2a87203a63188ac422b6195());
		byte[] body = decoder.abu(stream, header);
		kt frame = new kt();
		frame.dqz = header;
		frame.drc = position;
		header.pi(bu.aao(body.Length) - body.Length);
		bn bodyStream = new bn(body, 0, body.Length, false);
		frame.drb = bodyStream;
		frame.dra = new db(bodyStream);
		machine.GetFrameStack().Push(frame);
		machine.dhl(frame);
	}

	private static void HandleDefaultMode(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		machine.dmh(false, false);
	}

	/// <summary>
	/// Always throws; any code that reaches this handler cannot run in the interpreter.
	/// </summary>
	private static void Arglist(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		throw new NotSupportedException("Arglist is not supported.");
	}

	private static void HandleEnabledMode(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		machine.dln(true);
	}

	/// <summary>
	/// Returns true only for a virtual method whose declaring type is a strict base of the type
	/// that dpi resolves from daz.mz(). IsSubclassOf is false for the type itself and for
	/// interfaces, so a method declared on that type, or on an interface, gives false.
	/// </summary>
	private bool IsOverriddenInCurrentType(MethodBase method)
	{
		if (!method.IsVirtual)
		{
			return false;
		}
		if (dpi(daz.mz(), true).IsSubclassOf(method.DeclaringType))
		{
			return true;
		}
		return false;
	}

	private static void HandleValueOperand(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		machine.dcj(((i)operand).mc());
	}

	private static void HandleIndexOperand(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		machine.doo(((df)operand).asl());
	}

	/// <summary>
	/// The cast to k throws InvalidCastException if the popped value is not a reference. The
	/// dereferenced value is passed to bo.zk with the requested type.
	/// </summary>
	private void LoadIndirect(Type valueType)
	{
		k reference = (k)dfn();
		dei(bo.zk(dkx(reference).__nf5962270e2e8e1553321633f(), valueType));
	}

	private static void LoadIndirectByte(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		machine.LoadIndirect(typeof(byte));
	}

	/// <summary>
	/// The token is resolved to text through dka, and the text is wrapped in a dc before it is
	/// pushed.
	/// </summary>
	private static void LoadString(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		int token = ((c)operand).lk();
		string text = machine.dka(token);
		dc stringValue = new dc();
		stringValue.ark(text);
		machine.dei(stringValue);
	}

	/// <summary>
	/// For value types where a.lb is true, a whole ad configured with zj is stored through the
	/// reference. Other value types have each instance field of the dereferenced boxed value set to
	/// dlr of that field's type. Reference types store a new ad on which zj is never called.
	/// </summary>
	private static void InitializeObject(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		int token = ((c)operand).lk();
		Type objectType = machine.dpi(token, true);
		k reference = (k)machine.dfn();
		if (objectType.IsValueType)
		{
			object boxed = machine.dkx(reference).__nf5962270e2e8e1553321633f();
			if (a.lb(objectType))
			{
				ad defaultValue = new ad();
				defaultValue.zj(objectType);
				machine.StoreToReference(reference, defaultValue);
				return;
			}
			foreach (FieldInfo field in objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy))
			{
				field.SetValue(boxed, dlr(field.FieldType));
			}
			return;
		}
		machine.StoreToReference(reference, new ad());
	}

	/// <summary>
	/// Tag 1 values are read as 32-bit (c.lk) and tag 13 values as 64-bit (bs.aak). A tag 19 shift
	/// count is turned into a c and the call is retried. A tag 19 value is widened to bs when its
	/// enum underlying type is long or ulong, and to c otherwise. The unsigned form uses
	/// &gt;&gt;&gt;, which fills with zeros: for -8 shifted by 1, &gt;&gt; gives -4 and
	/// &gt;&gt;&gt; gives 2147483644. C# masks shift counts to 5 bits for int and 6 bits for long.
	/// Any other tag pairing, such as a tag 1 value with a tag 13 count, reaches the final throw.
	/// </summary>
	private static bo ShiftRight(bo value, bo shift, bool unsigned)
	{
		if (value.zh() == 1)
		{
			if (shift.zh() == 1)
			{
				if (!unsigned)
				{
					int signedValue = ((c)value).lk();
					int signedShift = ((c)shift).lk();
					return new c(signedValue >> signedShift);
				}
				int unsignedValue = ((c)value).lk();
				int unsignedShift = ((c)shift).lk();
				return new c(unsignedValue >>> unsignedShift);
			}
			if (shift.zh() == 19)
			{
				return ShiftRight(value, new c(Convert.ToInt32(shift.__nf5962270e2e8e1553321633f())), unsigned);
			}
		}
		if (value.zh() == 13)
		{
			if (shift.zh() == 1)
			{
				if (!unsigned)
				{
					long signedValue = ((bs)value).aak();
					int signedShift = ((c)shift).lk();
					return new bs(signedValue >> signedShift);
				}
				long unsignedValue = ((bs)value).aak();
				int unsignedShift = ((c)shift).lk();
				return new bs(unsignedValue >>> unsignedShift);
			}
			if (shift.zh() == 19)
			{
				return ShiftRight(value, new c(Convert.ToInt32(shift.__nf5962270e2e8e1553321633f())), unsigned);
			}
		}
		if (value.zh() == 19)
		{
			Type underlyingType = Enum.GetUnderlyingType(value.__nf5962270e2e8e1553321633f().GetType());
			if (underlyingType == typeof(long) || underlyingType == typeof(ulong))
			{
				return ShiftRight(new bs(Convert.ToInt64(value.__nf5962270e2e8e1553321633f())), shift, unsigned);
			}
			return ShiftRight(new c(Convert.ToInt32(value.__nf5962270e2e8e1553321633f())), shift, unsigned);
		}
		throw new InvalidOperationException();
	}

	private static void HandleOperand(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		machine.dkh(operand);
	}

	/// <summary>
	/// The length is accepted as c, bh or u. bh goes through IntPtr.ToInt32, which throws
	/// OverflowException on a 64-bit process when the value is outside int range. u goes through
	/// ToUInt32 and a cast to int, so values above int.MaxValue become negative, and
	/// Array.CreateInstance then throws. Any other kind throws a plain Exception.
	/// </summary>
	private static void NewArray(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		int token = ((c)operand).lk();
		Type elementType = machine.dpi(token, true);
		bo lengthValue = machine.dfn();
		int length;
		c int32Length = lengthValue as c;
		if (int32Length != null)
		{
			length = int32Length.lk();
		}
		else
		{
			bh nativeLength = lengthValue as bh;
			if (nativeLength != null)
			{
				length = nativeLength.xp().ToInt32();
			}
			else
			{
				u unsignedLength = lengthValue as u;
				if (unsignedLength != null)
				{
					length = (int)unsignedLength.oo().ToUInt32();
				}
				else
				{
					throw new Exception();
				}
			}
		}
		Array array = Array.CreateInstance(elementType, length);
		cx arrayValue = new cx();
		arrayValue.apg(array);
		machine.dei(arrayValue);
	}

	/// <summary>
	/// Follows the same tag dispatch as ShiftRight, without an unsigned form. C# masks the count
	/// here too, so an int 1 shifted by 33 gives 2.
	/// </summary>
	private bo ShiftLeft(bo value, bo shift)
	{
		if (value.zh() == 1)
		{
			if (shift.zh() == 1)
			{
				int intValue = ((c)value).lk();
				int intShift = ((c)shift).lk();
				return new c(intValue << intShift);
			}
			if (shift.zh() == 19)
			{
				return ShiftLeft(value, new c(Convert.ToInt32(shift.__nf5962270e2e8e1553321633f())));
			}
		}
		if (value.zh() == 13)
		{
			if (shift.zh() == 1)
			{
				long longValue = ((bs)value).aak();
				int longShift = ((c)shift).lk();
				return new bs(longValue << longShift);
			}
			if (shift.zh() == 19)
			{
				return ShiftLeft(value, new c(Convert.ToInt32(shift.__nf5962270e2e8e1553321633f())));
			}
		}
		if (value.zh() == 19)
		{
			Type underlyingType = Enum.GetUnderlyingType(value.__nf5962270e2e8e1553321633f().GetType());
			if (underlyingType == typeof(long) || underlyingType == typeof(ulong))
			{
				return ShiftLeft(new bs(Convert.ToInt64(value.__nf5962270e2e8e1553321633f())), shift);
			}
			return ShiftLeft(new c(Convert.ToInt32(value.__nf5962270e2e8e1553321633f())), shift);
		}
		throw new InvalidOperationException();
	}

	/// <summary>
	/// A tag 1 int is reinterpreted as uint before widening, so -1 becomes 4294967295 and is not
	/// sign-extended. A tag 13 long cast to ulong turns -1 into 18446744073709551615, and
	/// UIntPtr(ulong) throws OverflowException on a 32-bit process for values above uint.MaxValue.
	/// For a tag 19 value, Convert.ToUInt64 throws OverflowException on a negative enum value.
	/// </summary>
	private static void ConvertToUIntPtr(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		bo value = machine.dfn();
		UIntPtr result;
		switch (value.zh())
		{
		case 1:
			result = new UIntPtr((uint)((c)value).lk());
			break;
		case 13:
			result = new UIntPtr((ulong)((bs)value).aak());
			break;
		case 19:
			result = new UIntPtr(Convert.ToUInt64(((v)value).os()));
			break;
		case 8:
			result = new UIntPtr((ulong)((cy)value).api());
			break;
		default:
			throw new InvalidOperationException();
		}
		u pointerValue = new u();
		pointerValue.op(result);
		machine.dei(pointerValue);
	}

	/// <summary>
	/// Requires dbw to be set. The seek and the reads that follow run under a lock on the stream,
	/// so threads that lock the same stream cannot move its position in between. The value read
	/// through aqi selects the format: zero stores one aqx value through aog, and any other value
	/// has dof parse the entry.
	/// </summary>
	private cu ReadTypeEntry(int offset)
	{
		if (dbw == null)
		{
			throw new InvalidOperationException();
		}
		bt stream = dbw.aqc();
		lock (stream)
		{
			dbw.aqc().__ne2df41065d585372ff995dfa(offset, 0);
			cu entry = new cu();
			entry.aoe(dbw.aqi());
			if (entry.aod() == 0)
			{
				entry.aog(dbw.aqx());
			}
			else
			{
				entry.aoi(dof(dbw));
			}
			return entry;
		}
	}

	private static void LoadLocalAddress(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		machine.PushLocalReference(((df)operand).asl());
	}

	/// <summary>
	/// The static flag ju.dql chooses the path. Only dfy receives virtualCall; ddn gets just the
	/// method, target and arguments.
	/// </summary>
	private static object InvokeMethod(MethodBase method, object target, object[] arguments, bool virtualCall)
	{
		if (!ju.dql)
		{
			return ddn(method, target, arguments);
		}
		return dfy(method, target, arguments, virtualCall);
	}

	private static void Cpobj(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		throw new NotSupportedException("Cpobj is not supported.");
	}

	private static void LoadConstant6(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		machine.PushInt32(6);
	}

	private static void Cpblk(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		throw new NotSupportedException("Cpblk not supported.");
	}

	/// <summary>
	/// The value comes off before the reference, so the reference must sit below the value.
	/// </summary>
	private void StoreIndirect()
	{
		bo value = dfn();
		k reference = (k)dfn();
		StoreToReference(reference, value);
	}

	/// <summary>
	/// Each key carries an item's original position. Array.Sort permutes items in step with keys,
	/// so items ends up in whatever order the ks&lt;T&gt; comparer gives the keys.
	/// </summary>
	public static void StableSort<T>(T[] items, Comparison<T> comparison)
	{
		KeyValuePair<int, T>[] keys = new KeyValuePair<int, T>[items.Length];
		for (int index = 0; index < items.Length; index++)
		{
			keys[index] = new KeyValuePair<int, T>(index, items[index]);
		}
		Array.Sort<KeyValuePair<int, T>, T>(keys, items, new ks<T>(comparison));
	}

	/// <summary>
	/// The first call builds the stack and seeds it with a root frame made from dbl, its stream and
	/// dap. Later calls return the same stack.
	/// </summary>
	private Stack<kt> GetFrameStack()
	{
		Stack<kt> frames = dba;
		if (frames == null)
		{
			dba = frames = new Stack<kt>();
			kt rootFrame = new kt();
			rootFrame.dra = dbl;
			rootFrame.drb = dbl.aqc();
			rootFrame.drc = dap;
			frames.Push(rootFrame);
		}
		return frames;
	}

	private void PushInt32(int value)
	{
		dei(new c(value));
	}

	/// <summary>
	/// Type-argument entries that are null leave null slots in typeArguments. Each candidate that
	/// dlk accepts reports a score, and only a strictly higher score replaces the current best, so
	/// on a tie the first candidate found wins. If no candidate is accepted, the exception names
	/// the declaring type and the method.
	/// </summary>
	private MethodBase ResolveGenericMethod(cf reference)
	{
		Type declaringType = dpi(reference.acs().aof(), false);
		BindingFlags flags = dhk(reference.acq());
		Type[] typeArguments = null;
		cu[] typeArgumentEntries = reference.acy();
		if (typeArgumentEntries != null)
		{
			typeArguments = new Type[typeArgumentEntries.Length];
			for (int index = 0; index < typeArguments.Length; index++)
			{
				cu entry = typeArgumentEntries[index];
				if (entry != null)
				{
					typeArguments[index] = dpi(entry.aof(), true);
				}
			}
		}
		MemberInfo[] candidates = declaringType.GetMember(reference.acu(), MemberTypes.Method, flags);
		MethodInfo bestMatch = null;
		int bestScore = -1;
		foreach (MethodInfo candidate in candidates)
		{
			int score;
			if (dlk(candidate, reference, typeArguments, out score) && score > bestScore)
			{
				bestMatch = candidate;
				bestScore = score;
			}
		}
		if (bestMatch == null)
		{
			throw new Exception(string.Format("Cannot bind method: {0}.{1}", declaringType.Name, reference.acu()));
		}
		return bestMatch.MakeGenericMethod(typeArguments);
	}

	/// <summary>
	/// Uses the same operand order as StoreElementInt32. short[], ushort[] and char[] get typed
	/// direct writes; enum arrays and all other element types go to dfr, the latter as short.
	/// </summary>
	private static void StoreElementInt16(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		object value = machine.dfn().__nf5962270e2e8e1553321633f();
		long index = machine.ddx();
		Array array = (Array)machine.dfn().__nf5962270e2e8e1553321633f();
		Type elementType = array.GetType().GetElementType();
		if (elementType == typeof(short))
		{
			bo converted = bo.zk(value, typeof(short));
			((short[])array)[index] = (short)converted.__nf5962270e2e8e1553321633f();
			return;
		}
		if (elementType == typeof(ushort))
		{
			bo converted = bo.zk(value, typeof(ushort));
			((ushort[])array)[index] = (ushort)converted.__nf5962270e2e8e1553321633f();
			return;
		}
		if (elementType == typeof(char))
		{
			bo converted = bo.zk(value, typeof(char));
			((char[])array)[index] = (char)converted.__nf5962270e2e8e1553321633f();
			return;
		}
		if (elementType.IsEnum)
		{
			machine.dfr(elementType, value, index, array);
			return;
		}
		machine.dfr(typeof(short), value, index, array);
	}

	/// <summary>
	/// In the checked forms, the inner unsigned cast is also checked, so a negative int or long
	/// throws instead of wrapping. Unchecked, -1 gives 65535 and 70000 gives 4464, while checked,
	/// both throw. A double outside 0 to 65535, or NaN, throws when checked. The result is pushed
	/// as a c holding the zero-extended value.
	/// </summary>
	private void ConvertToUInt16(bool checkOverflow)
	{
		bo value = dfn();
		ushort result;
		switch (value.zh())
		{
		case 0:
			IntPtr pointer = ((bh)value).xp();
			if (IntPtr.Size == 4)
			{
				result = checkOverflow ? checked((ushort)(int)pointer) : (ushort)(int)pointer;
			}
			else
			{
				result = checkOverflow ? checked((ushort)(ulong)(long)pointer) : (ushort)(long)pointer;
			}
			break;
		case 1:
			int intValue = ((c)value).lk();
			result = checkOverflow ? checked((ushort)(uint)intValue) : (ushort)intValue;
			break;
		case 8:
			double doubleValue = ((cy)value).api();
			result = checkOverflow ? checked((ushort)doubleValue) : (ushort)doubleValue;
			break;
		case 13:
			long longValue = ((bs)value).aak();
			result = checkOverflow ? checked((ushort)(ulong)longValue) : (ushort)longValue;
			break;
		case 19:
			ulong enumValue = Convert.ToUInt64(((v)value).os());
			result = checkOverflow ? checked((ushort)enumValue) : (ushort)enumValue;
			break;
		default:
			throw new InvalidOperationException();
		}
		dei(new c((int)result));
	}

	/// <summary>
	/// Tag 2 writes through the target returned by aq.uf(). Tag 23 writes into slot dbt[aso()],
	/// which is the index that PushLocalReference stored. Tag 18 sets a field on mh(); when the
	/// field belongs to a value type and an owner reference exists, the updated mh() is written
	/// back through that owner recursively, so that changes to a nested struct reach its container.
	/// Tags 11 and 24 convert to the target's ui() type. Any other tag throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	private void StoreToReference(k reference, bo value)
	{
		switch (reference.zh())
		{
		case 2:
			((aq)reference).uf().__nd3c54c8f60e84283b4dd06fc(value);
			return;
		case 23:
			dbt[((dh)reference).aso()].__nd3c54c8f60e84283b4dd06fc(value);
			return;
		case 18:
			j fieldReference = (j)reference;
			FieldInfo field = fieldReference.mj();
			bo convertedField = bo.zk(value.__nf5962270e2e8e1553321633f(), field.FieldType);
			field.SetValue(fieldReference.mh(), convertedField.__nf5962270e2e8e1553321633f());
			k owner = fieldReference.ml();
			if (owner != null && field.DeclaringType.IsValueType)
			{
				StoreToReference(owner, bo.zk(fieldReference.mh(), null));
				return;
			}
			break;
		case 11:
		case 24:
			ar target = (ar)reference;
			bo convertedValue = bo.zk(value.__nf5962270e2e8e1553321633f(), target.ui());
			target.__nd72d05f76d7b3c93032ac91b(convertedValue.__nf5962270e2e8e1553321633f());
			return;
		default:
			throw new ArgumentOutOfRangeException();
		}
	}

	/// <summary>
	/// The six parts are read one after another from the same reader, so the order of these calls
	/// must match the order in which the data was written.
	/// </summary>
	private l ReadMethodDescriptor(db reader)
	{
		l descriptor = new l();
		descriptor.mw(dod(reader));
		descriptor.mu(dmi(reader));
		descriptor.nc(reader.aqx());
		descriptor.ne(reader.aqi());
		descriptor.na(reader.aqx());
		descriptor.my(reader.aqn());
		return descriptor;
	}

	private static void LoadConstant5(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		machine.PushInt32(5);
	}

	/// <summary>
	/// Builds a DynamicMethod that unpacks the argument array at argument 1 into typed locals. A
	/// by-ref parameter gets a local of its element type and is passed by address.
	/// </summary>
	private static jt CreateInvoker(MethodBase method, bool allowVirtualCall)
	{
		DynamicMethod dynamicMethod = new DynamicMethod(string.Empty, a.kv, new Type[] { a.kv, dbm }, typeof(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd).Module, true);
		ILGenerator il = dynamicMethod.GetILGenerator();
		ParameterInfo[] parameters = method.GetParameters();
		Type[] parameterTypes = new Type[parameters.Length];
		bool hasByRefParameter = false;
		for (int index = 0; index < parameters.Length; index++)
		{
			Type parameterType = parameters[index].ParameterType;
			if (parameterType.IsByRef)
			{
				hasByRefParameter = true;
				parameterType = parameterType.GetElementType();
			}
			parameterTypes[index] = parameterType;
		}
		LocalBuilder[] locals = new LocalBuilder[parameterTypes.Length];
		if (locals.Length != 0)
		{
			dynamicMethod.InitLocals = true;
		}
		for (int index = 0; index < parameterTypes.Length; index++)
		{
			locals[index] = il.DeclareLocal(parameterTypes[index]);
		}
		for (int index = 0; index < parameterTypes.Length; index++)
		{
			il.Emit(OpCodes.Ldarg_1);
			dfd(il, index);
			il.Emit(OpCodes.Ldelem_Ref);
			dhr(il, parameterTypes[index]);
			il.Emit(OpCodes.Stloc, locals[index]);
		}
		// For by-ref parameters, the copy-back of locals into the argument array runs in a finally
		// block, so out and ref values reach the caller even when the call throws.
		if (hasByRefParameter)
		{
			il.BeginExceptionBlock();
		}
		// A value-type target is unboxed to an address, and callvirt is disabled for it so that
		// the method is called directly on that address.
		if (!method.IsStatic && !method.IsConstructor)
		{
			il.Emit(OpCodes.Ldarg_0);
			Type declaringType = method.DeclaringType;
			if (declaringType.IsValueType)
			{
				il.Emit(OpCodes.Unbox, declaringType);
				allowVirtualCall = false;
			}
			else
			{
				ddq(il, declaringType);
			}
		}
		for (int index = 0; index < parameterTypes.Length; index++)
		{
			if (parameters[index].ParameterType.IsByRef)
			{
				il.Emit(OpCodes.Ldloca_S, locals[index]);
			}
			else
			{
				il.Emit(OpCodes.Ldloc, locals[index]);
			}
		}
		// A constructor is invoked with newobj, and the new object is passed to dcq along with the
		// declaring type. A method whose return type equals dax leaves null as the result.
		if (method.IsConstructor)
		{
			il.Emit(OpCodes.Newobj, (ConstructorInfo)method);
			dcq(il, method.DeclaringType);
		}
		else
		{
			MethodInfo methodInfo = (MethodInfo)method;
			if (!allowVirtualCall || method.IsStatic)
			{
				il.EmitCall(OpCodes.Call, methodInfo, null);
			}
			else
			{
				il.EmitCall(OpCodes.Callvirt, methodInfo, null);
			}
			if (methodInfo.ReturnType == dax)
			{
				il.Emit(OpCodes.Ldnull);
			}
			else
			{
				dcq(il, methodInfo.ReturnType);
			}
		}
		if (hasByRefParameter)
		{
			LocalBuilder result = il.DeclareLocal(a.kv);
			il.Emit(OpCodes.Stloc, result);
			il.BeginFinallyBlock();
			for (int index = 0; index < parameterTypes.Length; index++)
			{
				if (parameters[index].ParameterType.IsByRef)
				{
					il.Emit(OpCodes.Ldarg_1);
					dfd(il, index);
					il.Emit(OpCodes.Ldloc, locals[index]);
					// Value-type locals and those for which a.lc reports a generic parameter are
					// boxed before Stelem_Ref, because the argument array holds references.
					if (locals[index].LocalType.IsValueType || a.lc(locals[index].LocalType).IsGenericParameter)
					{
						il.Emit(OpCodes.Box, locals[index].LocalType);
					}
					il.Emit(OpCodes.Stelem_Ref);
				}
			}
			il.EndExceptionBlock();
			il.Emit(OpCodes.Ldloc, result);
		}
		il.Emit(OpCodes.Ret);
		return (jt)dynamicMethod.CreateDelegate(typeof(jt));
	}

	/// <summary>
	/// The string is turned into bytes by da.apo, and one aqz value is read through a reader
	/// layered over ab with the key returned by dmz(). The stream is disposed only after a
	/// successful read.
	/// </summary>
	private long ReadInt64(string data)
	{
		MemoryStream stream = new MemoryStream(da.apo(data));
		db reader = new db(new ab(stream, dmz()));
		long value = reader.aqz();
		stream.Dispose();
		return value;
	}

	/// <summary>
	/// Pushes a dh that holds just the slot index; StoreToReference later resolves that index
	/// against dbt.
	/// </summary>
	private void PushLocalReference(int index)
	{
		dh reference = new dh();
		reference.asp(index);
		dei(reference);
	}

	private static void HandleCheckedMode(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		machine.dce(true);
	}

	/// <summary>
	/// The right operand comes off first, so the left operand must be pushed before the right.
	/// </summary>
	private void BinaryOperation(bool firstOption, bool secondOption)
	{
		bo right = dfn();
		bo left = dfn();
		dei(deq(left, right, firstOption, secondOption));
	}

	private static void Refanytype(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		throw new NotSupportedException("Refanytype is not supported.");
	}

	private static void HandleFirstOptionMode(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		machine.dmy(true, false);
	}

	private static void StoreIndirectValue(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		machine.StoreIndirect();
	}

	/// <summary>
	/// Uses the same operand order as BinaryOperation, with the pair combined by dek.
	/// </summary>
	private static void CombineValues(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		bo right = machine.dfn();
		bo left = machine.dfn();
		machine.dei(machine.dek(left, right));
	}

	private static void CallConstrainedHandler(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		machine.CallConstrained(operand);
	}

	/// <summary>
	/// The uint is read from a cz operand and passed to dmx, with null as its first argument.
	/// </summary>
	private static void HandleTargetOperand(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		uint target = ((cz)operand).apl();
		machine.dmx(null, target);
	}

	private static void StoreIndirectReference(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		machine.StoreIndirect();
	}

	private static void LoadIndirectDouble(dje_qTFNAM7J8WX9SE7J5U6YPJQ6Y54JTPHZ7V85DMLEG8CJ5CA2Z947Q_ejd machine, bo operand)
	{
		machine.LoadIndirect(typeof(double));
	}

	/// <summary>
	/// A tag 1 left operand accepts a tag 19 right operand by converting it to int. Any other right
	/// operand is cast to c, so a tag 13 right operand throws InvalidCastException. A tag 13 left
	/// operand widens an int on the right, so 5L &gt; 3 becomes 5L &gt; 3L and gives true. A tag 19
	/// left operand is compared as a long. For doubles, NaN on either side gives false. Tags that
	/// are not listed also give false.
	/// </summary>
	private static bool GreaterThan(bo left, bo right)
	{
		bool result = false;
		switch (left.zh())
		{
		case 1:
			if (right.zh() == 19)
			{
				return GreaterThan(left, new c(Convert.ToInt32(((v)right).os())));
			}
			result = ((c)left).lk() > ((c)right).lk();
			break;
		case 13:
			if (right.zh() == 19)
			{
				return GreaterThan(left, new bs(Convert.ToInt64(((v)right).os())));
			}
			if (right.zh() == 1)
			{
				return GreaterThan(left, new bs((long)((c)right).lk()));
			}
			result = ((bs)left).aak() > ((bs)right).aak();
			break;
		case 19:
			return GreaterThan(new bs(Convert.ToInt64(((v)left).os())), right);
		case 8:
		{
			double leftValue = ((cy)left).api();
			double rightValue = ((cy)right).api();
			if (double.IsNaN(leftValue) || double.IsNaN(rightValue))
			{
				result = false;
			}
			else
			{
				result = leftValue > rightValue;
			}
			break;
		}
		}
		return result;
	}
}
