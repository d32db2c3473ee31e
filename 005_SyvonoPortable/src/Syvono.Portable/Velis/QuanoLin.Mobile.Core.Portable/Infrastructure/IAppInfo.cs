/*
 * Declares the application id and version, both as strings.
 */
using System;

namespace QuanoLin.Mobile.Core.Infrastructure
{
  public interface IAppInfo
  {
    string Id { get; }
    string Version { get; }
  }
}
