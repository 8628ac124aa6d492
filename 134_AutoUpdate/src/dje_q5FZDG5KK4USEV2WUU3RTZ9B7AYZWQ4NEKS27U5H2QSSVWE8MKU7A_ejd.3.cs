/*
 * Maps a reflected method to a matching delegate type and that type's Invoke method, so the method
 * can be called through a strongly typed delegate. GetDelegateInfo collects the parameter types in
 * order, adds the return type when the method yields a value, and passes the list to GetFuncType
 * or GetActionType. Those pick a generic delegate definition by the list's length and close it
 * over the listed types. Each result is stored per method in dsz under a lock, so later calls for
 * the same method return the stored pair.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

internal sealed partial class dje_q5FZDG5KK4USEV2WUU3RTZ9B7AYZWQ4NEKS27U5H2QSSVWE8MKU7A_ejd
{
    private static partial class kl
    {
        // we cache the dispatchers created for MethodInfo
        private static KeyValuePair<Type, MethodInfo> GetDelegateInfo(MethodBase method)
        {
            // Checking and adding under one lock makes the lookup and the insert a single step, so
            // a second thread asking for the same method finds the entry the first thread stored.
            lock (dsz)
            {
                if (dsz.TryGetValue(method, out var cached))
                    return cached;

                // A MethodBase that is not a MethodInfo, such as a constructor, falls back to dds,
                // and any return type equal to dds counts as having no result and gets an Action
                // shape.
                var returnType = (method as MethodInfo)?.ReturnType ?? dds;
                bool hasResult = returnType != dds;
                var parameters = method.GetParameters();
                // Nine parameters is the largest shape defined; with a result the type list then
                // has ten entries, which matches Func9.
                if (parameters.Length > 9)
                    throw new Exception($"Cannot create delegate for a method. Unsupported number of parameters: {parameters.Length}.");

                // The list holds the parameter types in order, plus one trailing slot for the
                // return type; for example, int M(string, bool) gives [string, bool, int].
                var typeArguments = new Type[parameters.Length + (hasResult ? 1 : 0)];
                for (int i = 0; i < parameters.Length; i++)
                {
                    var parameterType = parameters[i].ParameterType;
                    // By-ref and pointer types cannot be generic type arguments, so such methods
                    // are rejected here rather than failing later in MakeGenericType.
                    if (parameterType.IsByRef || parameterType.IsPointer)
                        throw new Exception("Cannot create delegate for a method with parameters passed by reference.");

                    typeArguments[i] = parameterType;
                }

                if (hasResult)
                    typeArguments[typeArguments.Length - 1] = returnType;

                // For example, [string, bool, int] has length 3 and resolves to Func2<string,
                // bool, int>, while void M(string) gives [string] and Action1<string>.
                var delegateType = hasResult ? GetFuncType(typeArguments) : GetActionType(typeArguments);
                // The type and its Invoke method are cached together, so callers get both from one
                // lookup.
                var invokeMethod = delegateType.GetMethod("Invoke");
                var entry = new KeyValuePair<Type, MethodInfo>(delegateType, invokeMethod);
                dsz.Add(method, entry);
                return entry;
            }
        }

        private static Type GetFuncType(Type[] typeArguments)
        {
            // Length counts the parameters plus the return type, so it is one more than the FuncN
            // suffix; any length outside 1 to 10 returns null.
            switch (typeArguments.Length)
            {
                case 1:
                    return typeof(Func0<>).MakeGenericType(typeArguments);

                case 2:
                    return typeof(Func1<,>).MakeGenericType(typeArguments);

                case 3:
                    return typeof(Func2<,,>).MakeGenericType(typeArguments);

                case 4:
                    return typeof(Func3<,,,>).MakeGenericType(typeArguments);

                case 5:
                    return typeof(Func4<,,,,>).MakeGenericType(typeArguments);

                case 6:
                    return typeof(Func5<,,,,,>).MakeGenericType(typeArguments);

                case 7:
                    return typeof(Func6<,,,,,,>).MakeGenericType(typeArguments);

                case 8:
                    return typeof(Func7<,,,,,,,>).MakeGenericType(typeArguments);

                case 9:
                    return typeof(Func8<,,,,,,,,>).MakeGenericType(typeArguments);

                case 10:
                    return typeof(Func9<,,,,,,,,,>).MakeGenericType(typeArguments);

                default: return null;
            }
        }

        private static Type GetActionType(Type[] typeArguments)
        {
            // Here the length equals the parameter count; with zero parameters the non-generic
            // Action0 is used because there is nothing to close over.
            switch (typeArguments.Length)
            {
                case 0:
                    return typeof(Action0);

                case 1:
                    return typeof(Action1<>).MakeGenericType(typeArguments);

                case 2:
                    return typeof(Action2<,>).MakeGenericType(typeArguments);

                case 3:
                    return typeof(Action3<,,>).MakeGenericType(typeArguments);

                case 4:
                    return typeof(Action4<,,,>).MakeGenericType(typeArguments);

                case 5:
                    return typeof(Action5<,,,,>).MakeGenericType(typeArguments);

                case 6:
                    return typeof(Action6<,,,,,>).MakeGenericType(typeArguments);

                case 7:
                    return typeof(Action7<,,,,,,>).MakeGenericType(typeArguments);

                case 8:
                    return typeof(Action8<,,,,,,,>).MakeGenericType(typeArguments);

                case 9:
                    return typeof(Action9<,,,,,,,,>).MakeGenericType(typeArguments);

                default: return null;
            }
        }

        /// <summary>
        /// These definitions cover every arity from 0 to 9 for both shapes, with in and out
        /// variance as in the framework Func and Action types.
        /// </summary>
        internal delegate T2 Func2<in T0, in T1, out T2>(T0 p0, T1 p1);

        internal delegate void Action3<in T0, in T1, in T2>(T0 p0, T1 p1, T2 p2);

        internal delegate void Action6<in T0, in T1, in T2, in T3, in T4, in T5>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5);

        internal delegate T9 Func9<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7, in T8, out T9>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7, T8 p8);

        internal delegate void Action7<in T0, in T1, in T2, in T3, in T4, in T5, in T6>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6);

        internal delegate void Action8<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7);

        internal delegate T5 Func5<in T0, in T1, in T2, in T3, in T4, out T5>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4);

        internal delegate void Action4<in T0, in T1, in T2, in T3>(T0 p0, T1 p1, T2 p2, T3 p3);

        internal delegate void Action5<in T0, in T1, in T2, in T3, in T4>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4);

        internal delegate T7 Func7<in T0, in T1, in T2, in T3, in T4, in T5, in T6, out T7>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6);

        internal delegate T3 Func3<in T0, in T1, in T2, out T3>(T0 p0, T1 p1, T2 p2);

        internal delegate T0 Func0<out T0>();

        internal delegate T1 Func1<in T0, out T1>(T0 p0);

        internal delegate void Action2<in T0, in T1>(T0 p0, T1 p1);

        internal delegate T6 Func6<in T0, in T1, in T2, in T3, in T4, in T5, out T6>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5);

        internal delegate T8 Func8<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7, out T8>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7);

        internal delegate void Action9<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7, in T8>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7, T8 p8);

        internal delegate void Action0();

        internal delegate T4 Func4<in T0, in T1, in T2, in T3, out T4>(T0 p0, T1 p1, T2 p2, T3 p3);

        internal delegate void Action1<in T0>(T0 p0);
    }

    private sealed class Marker
    {
        public Marker()
        {
        }
    }

    private delegate void InstanceHandler(dje_q5FZDG5KK4USEV2WUU3RTZ9B7AYZWQ4NEKS27U5H2QSSVWE8MKU7A_ejd p0, db p1);

    /// <summary>
    /// Unlike the typed shapes above, this signature fixes no parameter types: it takes one object
    /// and an object array and returns object.
    /// </summary>
    private delegate object ObjectInvoker(object p0, object[] p1);
}
