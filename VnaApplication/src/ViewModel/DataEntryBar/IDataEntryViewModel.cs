using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.Common;

namespace VnaApplication.ViewModel.DataEntryBar
{
    /// <summary>
    /// Contract for a data entry bar view model, including the command it edits, its title, its
    /// visibility and its button tooltips.
    /// </summary>
    public interface IDataEntryViewModel
    {
        /// <summary>
        /// Gets or sets the property command.
        /// </summary>
        /// <value>
        /// The property command.
        /// </value>
        PropertyCommandViewModel PropertyCmd { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether this instance is hidden.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is hidden; otherwise, <c>false</c>.
        /// </value>
        bool IsHidden { get; set; }


        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        string Title { get; set; }


        /// <summary>
        /// Gets or sets the title tool tip.
        /// </summary>
        /// <value>
        /// The title tool tip.
        /// </value>
        string TitleToolTip { get; set; }


        /// <summary>
        /// Gets or sets the buttons tool tips.
        /// </summary>
        /// <value>
        /// The buttons tool tips.
        /// </value>
        DataEntryButtonsToolTips ButtonsToolTips { get; set; }
    }
}
