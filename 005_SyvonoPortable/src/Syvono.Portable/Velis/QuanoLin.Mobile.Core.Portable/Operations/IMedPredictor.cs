/*
 * Declares a predictor over MedPlantData that has no return value.
 */
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Core.Operations
{
  public interface IMedPredictor
  {
    void Predict(MedPlantData plantData);
  }
}
