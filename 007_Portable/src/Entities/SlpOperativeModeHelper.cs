/*
 * Reports Auto and HcHp as the operative modes that program mode does not support, after asserting
 * that the mode is valid.
 */
using UtilsLite;
using UtilsLite.Diagnostics;

namespace QuanoLin.Mobile.Entities
{
  public static class SlpOperativeModeHelper
  {
    public static bool IsNotSupportedByProgramMode(this eSlpOperativeMode self)
    {
      Check.That<Assertion>().WithId("181022124749").IsTrue(self.IsValid());

      return self == eSlpOperativeMode.Auto || self == eSlpOperativeMode.HcHp;
    }
  }
}
