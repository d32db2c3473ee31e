/*
 * Stores one numeric setting for a gateway under a composite Key, which the GatewayId and
 * SettingId setters recompute and which serves as the entity's primary key. The value lives in one
 * decimal: ToDecimal and WithValue convert typed inputs into it, and ValueAs converts it back to
 * int, double, bool or an enum.
 */
using System;
using System.Globalization;
using UtilsLite;
using UtilsLite.Diagnostics;
using UtilsLite.Extensions;
// ReSharper disable RedundantNameQualifier
// ReSharper disable OperatorCannotResolve
// ReSharper disable FunctionComplexityOverflow
// ReSharper disable StaticFieldInGenericType
// ReSharper disable RedundantRelationalConditionalExpressionOperand
// ReSharper disable ConvertIfStatementToConditionalTernaryExpression
// ReSharper disable RedundantExpressionStatement
// ReSharper disable VariableHidesOuterVariable

namespace QuanoLin.Mobile.Entities
{
  public class PlantSetting : IEntity, IValidatable
  {
    object IEntity.PrimaryKey
    {
      get
      {
        return Key;
      }
    }

    public DateTime LastUpdate { get; set; }

    public void Validate()
    {
    }

    private void _UpdateKey()
    {
      // Key is only recomputed here, so a directly assigned Key is replaced by the next GatewayId
      // or SettingId assignment.
      Key = MakeKey(GatewayId, SettingId);
    }

    public string Key { get; set; }

    public static string MakeKey(string gatewayId, ePlantSettingId settingId)
    {
      // A null gateway id counts as empty and surrounding whitespace is trimmed, so " gw1 " and
      // "gw1" give the same key.
      return (gatewayId ?? string.Empty).Trim() + "|" + EnumUtils.DeclaredName(settingId);
    }

    public string GatewayId
    {
      get
      {
        return m_gatewayId;
      }
      set
      {
        m_gatewayId = value;
        _UpdateKey();
      }
    }

    public ePlantSettingId SettingId
    {
      get
      {
        return m_settingId;
      }
      set
      {
        m_settingId = value;
        _UpdateKey();
      }
    }

    public decimal Value { get; set; }

    public T ValueAs<T>() where T : struct, IComparable
    {
      Type valueType = typeof(T);
      if (valueType == typeof(int))
      {
        // Convert.ToInt32 rounds halves to even, so 2.5 reads as 2 and 3.5 as 4; values outside
        // int's range throw OverflowException.
        return (T)(object)Convert.ToInt32(Value);
      }
      else if (valueType == typeof(double))
      {
        return (T)(object)Convert.ToDouble(Value);
      }
      else if (valueType.IsEnum)
      {
        return EnumHelper<T>.ParseOrInvalid(Convert.ToInt32(Value));
      }
      else if (valueType == typeof(bool))
      {
        // Any nonzero value, even 0.5, reads as true.
        return (T)(object)(Value != 0);
      }
      else
      {
        // Any other T, including decimal and long, throws.
        throw new ArgumentOutOfRangeException();
      }
    }

    public static decimal ToDecimal<T>(T newVal) where T : struct, IComparable
    {
      Type valueType = typeof(T);
      if (valueType == typeof(decimal))
      {
        return (decimal)(object)newVal;
      }
      else if (valueType == typeof(int))
      {
        return (int)(object)newVal;
      }
      else if (valueType == typeof(double))
      {
        // Throws OverflowException for NaN, infinity or magnitudes beyond decimal's range.
        return Convert.ToDecimal((double)(object)newVal);
      }
      else if (valueType == typeof(bool))
      {
        // Stores true as 1 and false as 0, which ValueAs<bool> reads back correctly because it
        // treats any nonzero value as true.
        return ((bool)(object)newVal) ? 1 : 0;
      }
      else if (valueType.IsEnum)
      {
        // The boxed enum converts through its underlying integer, so a member whose value is 3
        // becomes 3m.
        object o = Convert.ChangeType(newVal, typeof(decimal), CultureInfo.CurrentCulture);
        Check.That<Assertion>().WithId("170616151252").IsNotNull(o);
        return (decimal)o;
      }
      else
      {
        throw new ArgumentOutOfRangeException();
      }
    }

    public PlantSetting WithValue<T>(T newVal) where T : struct, IComparable
    {
      // Returns the same instance so the call can be chained after construction.
      Value = ToDecimal(newVal);
      return this;
    }

    private string m_gatewayId;
    private ePlantSettingId m_settingId;
  }
}
