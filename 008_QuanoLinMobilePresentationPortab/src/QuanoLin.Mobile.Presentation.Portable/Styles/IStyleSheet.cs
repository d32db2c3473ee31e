/*
 * Style values as strings: regular and bold font names, plus colors for list items, day buttons,
 * copy source and targets, the table, the top bar and transparency.
 */
namespace QuanoLin.Mobile.Presentation.Styles
{
	public interface IStyleSheet
	{
		string FontNameRegular { get; }

		string FontNameBold { get; }

		string SelectedListItemBkColor { get; }

		string TransparentColor { get; }

		string BackgroundColorDayButton { get; }

		string TextColorDayButton { get; }

		string CopyTargetBkColor { get; }

		string CopySourceBkColor { get; }

		string UnselectedCopyTargetBkColor { get; }

		string TableBkColor { get; }

		string TopBarColor { get; }

		string UnselectedListItemBkColor { get; }
	}
}
