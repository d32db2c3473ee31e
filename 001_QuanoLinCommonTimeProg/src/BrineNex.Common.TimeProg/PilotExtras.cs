using System;
using System.Runtime.Serialization;

namespace BrineNex.Common.TimeProg
{
  /// <summary>
  /// What an Slp plant driven by a pilot wire adds to its time programme.
  /// </summary>
  [DataContract]
  public class PilotExtras
  {
    [DataMember( Name = "hidden" )]
    public bool Hidden { get; set; }

    [DataMember( Name = "progType" )]
    public eProgType ProgType { get; set; }

    [DataMember( Name = "comfT" )]
    public decimal? ComfortTemp { get; set; }

    [DataMember( Name = "reducT" )]
    public decimal? ReducedTemp { get; set; }

    [DataMember( Name = "quality" )]
    public int PilotQuality { get; set; }

    [DataMember( Name = "period" )]
    public int PilotPeriodicity { get; set; }

    #region Nested types

    /// <summary>
    /// The levels the programme switches between.
    /// </summary>
    public enum eProgType
    {
      ComfortEco = 1,
      ComfortFrostProtection,
      ComfortOff,
    }

    #endregion
  }
}
