namespace QuanoLin.Mobile.Core.Infrastructure
{
  /// <summary>
  /// Represents information about the host device
  /// </summary>
  public interface IMobileDeviceInfo
  {
    string Manufacturer { get; }
    string Model { get; }
    string OperatingSystemVersion { get; }
    string MobileDeviceId { get; }
  }
}
