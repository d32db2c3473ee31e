/*
 * Defines shared stylesheet values: subclasses must name the regular and bold font files and may
 * override the virtual colours, while the copy and table colours are fixed.
 */
namespace QuanoLin.Mobile.Presentation.Styles {
	public abstract class StyleSheetBase : IStyleSheet {
		public abstract string FontNameRegular { get; }
		public abstract string FontNameBold { get; }

		public virtual string SelectedListItemBkColor {
			get { return "#FFFFFF"; }
		}
		public virtual string TransparentColor { get { return "#00000000"; } }
		public virtual string BackgroundColorDayButton { get { return "#FFFFFF"; } }
		public virtual string TextColorDayButton { get { return "#000"; } }

		/// <summary>
		/// Not virtual, so a subclass cannot replace this value.
		/// </summary>
		public string CopyTargetBkColor {
			get { return "#CC0000"; }
		}

		public string CopySourceBkColor {
			get { return "#CC0000"; }
		}
		public string UnselectedCopyTargetBkColor {
			get { return "#ffc844"; }
		}
		public string TableBkColor {
			get { return "#829099"; }
		}

		public virtual string TopBarColor {
			get { return "#C41230"; }
		}
		public virtual string UnselectedListItemBkColor {
			get { return "#E8E8E8"; }
		}
	}
}
