using UtilsLite;
using UtilsLite.Diagnostics;
// ReSharper disable RedundantNameQualifier
// ReSharper disable ArrangeTypeModifiers

namespace QuanoLin.Mobile.Entities
{
  public class Preference : IEntity, IValidatable
  {
    public Preference()
    {
      Id = DefaultId;
    }

    public string Id { get; set; }

    public void Validate()
    {
      Check.That<Invariant>().WithId("151123120336").IsTrue(Id == DefaultId);
    }

    public const string DefaultId = "Default";

    object IEntity.PrimaryKey
    {
      get
      {
        return Id;
      }
    }

    public System.DateTime LastUpdate { get; set; }


    /// <summary>
    /// User accepted the agreement to store device statistics / info
    /// </summary>
    public bool NeverShowMeteringDisclaimer { get; set; }
  }
}
