using System.Collections.Generic;

namespace QuanoLin.Mobile.Core.Infrastructure
{
  public interface ICrackDetector
  {
    /// <summary>
    /// Determines whether the host OS is cracked.
    /// </summary>
    /// <returns><c>true</c> if the host OS is cracked; otherwise, <c>false</c>.</returns>
    bool IsCracked();

    IEnumerable<string> CrackSymptoms();
  }
}
