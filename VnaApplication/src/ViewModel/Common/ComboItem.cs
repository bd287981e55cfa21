using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel.Common
{
    /// <summary>
    /// This pairs a numeric id with translated display text for a drop-down list.
    /// </summary>
    public class ComboItem
    {
        /// <summary>
        /// Gets item ID
        /// </summary>
        public uint Id { get; private set; }

        /// <summary>
        /// Gets or sets the item value
        /// </summary>
        public TranslatedItem DisplayValue { get; set; }

        /// <summary>
        /// Creates a new combobox item
        /// </summary>
        /// <param name="id">item numeric id</param>
        /// <param name="value">item string value</param>
        public ComboItem(uint id, TranslatedItem value)
        {
            Id = id;
            DisplayValue = value;
        }

        /// <summary>
        /// Overrides ToString function that returns string value
        /// </summary>
        /// <returns>returns item's string value</returns>
        public override string ToString()
        {
            // DisplayValue must be set, or this throws. A combo box with no template shows this
            // text.
            return DisplayValue.Value;
        }
    }
}
