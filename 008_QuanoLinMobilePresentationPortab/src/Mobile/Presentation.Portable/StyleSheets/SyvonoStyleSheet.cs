/*
 * Supplies a stylesheet with the ProximaNova font files and takes every colour from the base.
 */
namespace QuanoLin.Mobile.Presentation.Styles {
	public class SyvonoStyleSheet : StyleSheetBase {
		public override string FontNameRegular {
			get { return "ProximaNova-Regular.ttf"; }
		}

		public override string FontNameBold {
			get { return "ProximaNova-Bold.ttf"; }
		}
	}
}
