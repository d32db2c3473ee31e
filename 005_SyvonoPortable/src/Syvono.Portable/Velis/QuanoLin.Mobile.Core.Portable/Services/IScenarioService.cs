/*
 * Declares applying a scenario onto a time program passed in as destination.
 */
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Core.Services
{
  public interface IScenarioService
  {
    void Apply(Scenario source, TimeProg destination);
  }
}
