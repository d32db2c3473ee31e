/*
 * Declares one expiry check per cached data kind. Services receive it to decide whether cached
 * data can be reused. Overloads are chosen from the static type of the argument.
 */
using System.Collections.Generic;
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Core.Services.CachePolicies
{
  public interface ICacheExpirationPolicy
  {
    bool IsExpired(PlantData data);
    bool IsExpired(IEnumerable<BusError> data);
    bool IsExpired(IEnumerable<Sequence> data);
    bool IsExpired(TimeProg data);
    bool IsExpired(IEnumerable<PlantSetting> data);
    bool IsExpired(SePlantData data);
    bool IsExpired(IEnumerable<FuncStepItem> data);
    bool IsExpired(MedPlantData data);
    bool IsExpired(SlpPlantData data);
    bool IsExpired(SlpTimeProg data);
  }
}
