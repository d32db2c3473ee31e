/*
 * Reflection checks that classify types by shape, which JsonSerializer uses for dispatch: nullable
 * value types, generic lists and dictionaries recognized through IList or IDictionary built from
 * their own type arguments, the element type of arrays and lists, and a fixed set of
 * primitive-like types.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;

////////////////////////////////////////////////////////////////////////////////

namespace JsonGen
{
	////////////////////////////////////////////////////////////////////////////////

	public static class TypeHelper
	{
		////////////////////////////////////////////////////////////////////////////////

		public static bool IsNullablePrimitive (this Type type)
		{
			if (type.IsGenericType)
			{
				var genArgs = type.GetGenericArguments();
				if (genArgs.Length == 1 && genArgs[0].IsValueType)
				{
					// Rebuilding Nullable<> from the single argument rejects other one-argument
					// generic structs, such as a Wrapper<int>.
					return typeof(Nullable<>).MakeGenericType(genArgs[0]) == type;
				}
			}
			return false;
		}

		public static bool IsGenericList (this Type type)
		{
			if (type.IsGenericType)
			{
				var genArgs = type.GetGenericArguments();
				if (genArgs.Length == 1)
				{
					// The interface is built from the type's own argument, so List<int> matches
					// through IList<int>, while a non-generic class deriving from List<int> fails
					// IsGenericType.
					var nonGenType = typeof(IList<>).MakeGenericType(genArgs[0]);
					return nonGenType == type || type.ImplementsInterface(nonGenType);
				}
			}
			return false;
		}

		public static bool IsGenericDictionary (this Type type)
		{
			if (type.IsGenericType)
			{
				var genArgs = type.GetGenericArguments();
				if (genArgs.Length == 2)
				{
					var nonGenType = typeof(IDictionary<,>).MakeGenericType(genArgs [0], genArgs [1]);
					return nonGenType == type || type.ImplementsInterface(nonGenType);
				}
			}
			return false;
		}

		public static Type ArrayElementType (Type type)
		{
			Type? elemType;
			if (type.IsArray)
			{
				elemType = type.GetElementType();
			}
			else
			{
				// The first generic argument is the element type only because callers check
				// IsGenericList first, which requires exactly one argument.
				elemType = type.GetGenericArguments().First();
			}
			return elemType;
		}

		public static bool IsPrimitiveType (this Type type)
		{
			// String counts although it is a reference type; every enum and every Nullable of a
			// struct also count, including Guid?, while Char and SByte are not listed.
			return
				type == typeof(bool) ||
				type == typeof(Int32) || 
				type == typeof(UInt32) || 
				type == typeof(Int64) || 
				type == typeof(UInt64) || 
				type == typeof(Int16) || 
				type == typeof(UInt16) || 
				type == typeof(String) ||
				type == typeof(Double) ||
				type == typeof(Decimal) ||
				type == typeof(Single) ||
				type == typeof(Byte) ||
				type == typeof(bool) ||
				type == typeof(System.DateTime) ||
				type == typeof(System.TimeSpan) ||
				type.IsEnum ||
				IsNullablePrimitive(type);
		}
	}
}
