/*
 * Declares conversions between water temperature, shower count and heating time.
 */
using System;

namespace QuanoLin.Mobile.Core.Services
{
  public interface IWheCalculator
  {
    int ShowersFromTemperature(decimal temperature);
    TimeSpan TimeRequiredToHeatWater(decimal fromTemp, decimal toTemp);
    decimal TemperatureFromShowers(int showers);
  }
}
