/*
 * Supplies a stylesheet with the ProximaNova font files and its own top bar colour; every other
 * value comes from the base.
 */
namespace QuanoLin.Mobile.Presentation.Styles {
	public class MelsavikStyleSheet : StyleSheetBase {
		public override string FontNameRegular {
			get { return "ProximaNova-Regular.ttf"; }
		}

		public override string FontNameBold {
			get { return "ProximaNova-Bold.ttf"; }
		}

		public override string TopBarColor {
			get { return "#ED1B2F"; }
		}
	}
}
