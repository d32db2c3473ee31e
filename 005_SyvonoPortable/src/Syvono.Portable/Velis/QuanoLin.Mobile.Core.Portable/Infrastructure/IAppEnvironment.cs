/*
 * Declares the host system culture and the mobile operating system value.
 */
using System;
using System.Globalization;
using BrineNex.Common.Communications.Models;

namespace QuanoLin.Mobile.Core.Infrastructure
{
  public interface IAppEnvironment
  {
    CultureInfo SystemCulture { get; }
    eMobileOperatingSystemDTO OperatingSystem { get; }
  }
}
