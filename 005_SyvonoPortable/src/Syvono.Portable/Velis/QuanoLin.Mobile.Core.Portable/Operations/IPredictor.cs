/*
 * Declares a predictor over PlantData that has no return value.
 */
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Core.Operations
{
  public interface IPredictor
  {
    void Predict(PlantData plantData);
  }
}
