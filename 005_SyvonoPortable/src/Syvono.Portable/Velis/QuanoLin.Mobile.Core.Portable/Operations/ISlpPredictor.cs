/*
 * Declares a predictor over SlpPlantData that has no return value.
 */
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Core.Operations
{
  public interface ISlpPredictor
  {
    void Predict(SlpPlantData plantData);
  }
}
