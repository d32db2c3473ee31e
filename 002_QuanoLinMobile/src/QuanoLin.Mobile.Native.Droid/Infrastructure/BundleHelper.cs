/*
 * Saves the four double fields of a NumericVariable into an Android Bundle and restores them. Each
 * field gets its own key, made by joining the caller's key and the path that SetProperty or
 * RunActionForProperty passes to the lambda. PutNumericVariable writes Max, Min, Value and Step.
 * GetNumericVariable reads the same four keys back, so the caller must use the same key for both.
 */
using System;
using System.Linq.Expressions;
using System.Text;
using Android.OS;
using BrineNex.Common.Communications.Models;
using QuanoLin.Mobile.Entities;
using UtilsLite.Diagnostics;
using UtilsLite.Reflection;

namespace QuanoLin.Mobile.Infrastructure
{
    public static class BundleHelper
    {
        #region Public static methods
        public static NumericVariable GetNumericVariable(this Bundle self, string key)
        {
            Check.That<PreCondition>().WithId("161115144337").IsNotNull(self)
                 .WithId("161115144340").IsNotNullOrEmpty(key, trim: true);

            var result         = new NumericVariable();

            // Bundle.GetDouble yields 0 for a key that is absent, so any field that was never put
            // comes back as 0 rather than failing.
            result.SetProperty(x => x.Min,    path => self.GetDouble(_Combine(key, path)));
            result.SetProperty(x => x.Max,    path => self.GetDouble(_Combine(key, path)));
            result.SetProperty(x => x.Value,  path => self.GetDouble(_Combine(key, path)));
            result.SetProperty(x => x.Step,   path => self.GetDouble(_Combine(key, path)));

            return result;
        }

        public static void PutNumericVariable(this Bundle self, string key, NumericVariable numericVariable)
        {
            Check.That<PreCondition>().WithId("161115144328").IsNotNull(self)
                 .WithId("161115144330").IsNotNull(numericVariable)
                 .WithId("161115144333").IsNotNullOrEmpty(key, trim: true);


            numericVariable.RunActionForProperty(x => x.Max,    (path, val, ok) => self.PutDouble(_Combine(key, path), val));
            numericVariable.RunActionForProperty(x => x.Min,    (path, val, ok) => self.PutDouble(_Combine(key, path), val));
            numericVariable.RunActionForProperty(x => x.Value,  (path, val, ok) => self.PutDouble(_Combine(key, path), val));
            numericVariable.RunActionForProperty(x => x.Step,   (path, val, ok) => self.PutDouble(_Combine(key, path), val));
        }
        #endregion

        #region Private static methods
        /// <summary>
        /// Only the first part is trimmed, and a dot is inserted only if the trimmed first part
        /// does not already end with one. For example, "temp" and "Min" give "temp.Min", and
        /// "temp." and "Min" also give "temp.Min". The second part is appended exactly as given.
        /// </summary>
        private static string _Combine(string one, string other)
        {
            Check.That<PreCondition>().WithId("161115144347").IsNotNullOrEmpty(one,   trim: true)
                 .WithId("161115144351").IsNotNullOrEmpty(other, trim: true);

            var builder = new StringBuilder();

            builder.Append(one.Trim());

            if (builder.ToString().EndsWith("."))
            {
            }
            else
            {
                builder.Append(".");
            }

            builder.Append(other);

            return builder.ToString();
        }
        #endregion
    }
}
