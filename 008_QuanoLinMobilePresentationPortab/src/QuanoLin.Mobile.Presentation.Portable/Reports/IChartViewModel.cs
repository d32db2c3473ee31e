/*
 * Chart state: x labels with y value series per eSequenceKind, an empty flag, the unit, the y
 * maximum with its formatted text, and the current eSequencePeriod. ShowAsCurrency is the only
 * settable member, paired with Currency and CanBeShownAsCurrency.
 */
using System.Collections.Generic;
using QuanoLin.Mobile.Entities;

namespace QuanoLin.Mobile.Presentation.Reports
{
    public interface IChartViewModel : IViewModel<eChartCmdId>, IViewModel
    {
        IList<string> XLabels { get; }

        IDictionary<eSequenceKind, IList<decimal>> YValues { get; }

        bool IsEmpty { get; }

        string UnitOfMeasure { get; }

        decimal YMax { get; }

        eSequencePeriod CurrentPeriod { get; }

        string YMaxFormatted { get; }

        bool ShowAsCurrency { get; set; }

        string Currency { get; }

        bool CanBeShownAsCurrency { get; }
    }
}
