/*
 * Declares a predictor over SePlantData that has no return value.
 */
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Core.Operations
{
  public interface ISePredictor
  {
    void Predict(SePlantData plantData);
  }
}
