/*
 * Stores a NumericVariable in an Intent as four separate double extras and reads it back. Each
 * extra's key is the caller's key joined by _Combine to the property path supplied by the
 * reflection helpers. PutExtra and GetNumericVariable therefore find the same keys for Min, Max,
 * Value and Step, as long as both are given the same key.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Android.Content;
using QuanoLin.Mobile.Entities;
using UtilsLite.Diagnostics;
using UtilsLite.Patterns;
using UtilsLite.Reflection;

namespace QuanoLin.Mobile.Infrastructure
{
	public static class IntentHelper
	{
		/// <summary>
		/// Trims only the first part and adds a dot unless it already ends with one. For example,
		/// "heater " and "Min" give "heater.Min", and "heater." with "Min" also gives "heater.Min".
		/// </summary>
		private static string _Combine(string one, string other)
		{
			Check
				.That<PreCondition>()
					.WithId("161115143555")
						.IsNotNullOrEmpty(one, trim: true)
					.WithId("161115143612")
						.IsNotNullOrEmpty(other, trim: true);

			var sb = new StringBuilder();
			sb
				.Append(one.Trim());
			if (!sb
				.ToString()
				.EndsWith("."))
			{
				sb.Append(".");
			}
			sb
				.Append(other);

			return sb.ToString();
		}

		public static NumericVariable GetNumericVariable(this Intent self, String key)
		{
			Check
				.That<PreCondition>()
					.WithId("161115143823")
						.IsNotNull(self)
					.WithId("161115143838")
						.IsNotNullOrEmpty(key, trim: true);

			var numericVariable = new NumericVariable();
			ReflectionHelper
				.SetProperty(numericVariable, x => x.Min,
					(path) =>
					{
						// A missing extra reads as 0, so an Intent without this variable yields a
						// NumericVariable with all four values at zero.
						return self
							.GetDoubleExtra(_Combine(key, path), 0);
					});
			ReflectionHelper
				.SetProperty(numericVariable, x => x.Max,
					(path) =>
					{
						return self
							.GetDoubleExtra(_Combine(key, path), 0);
					});
			ReflectionHelper
				.SetProperty(numericVariable, x => x.Value,
					(path) =>
					{
						return self
							.GetDoubleExtra(_Combine(key, path), 0);
					});
			ReflectionHelper
				.SetProperty(numericVariable, x => x.Step,
					(path) =>
					{
						return self
							.GetDoubleExtra(_Combine(key, path), 0);
					});

			return numericVariable;
		}

		/// <summary>
		/// The order in which the four properties are written does not matter, since each one goes
		/// under its own key.
		/// </summary>
		public static void PutExtra(this Intent self, String key, NumericVariable numericVariable)
		{
			Check
				.That<PreCondition>()
					.WithId("161115143858")
						.IsNotNull(self)
					.WithId("161115143910")
						.IsNotNull(numericVariable)
					.WithId("161115144100")
						.IsNotNullOrEmpty(key, trim: true);

			numericVariable
				.RunActionForProperty(x => x.Max,
					(path, val, ok) =>
					{
						self.PutExtra(_Combine(key, path), val);
					});
			numericVariable
				.RunActionForProperty(x => x.Min,
					(path, val, ok) =>
					{
						self.PutExtra(_Combine(key, path), val);
					});
			numericVariable
				.RunActionForProperty(x => x.Value,
					(path, val, ok) =>
					{
						self.PutExtra(_Combine(key, path), val);
					});
			numericVariable
				.RunActionForProperty(x => x.Step,
					(path, val, ok) =>
					{
						self.PutExtra(_Combine(key, path), val);
					});
		}
	}
}
