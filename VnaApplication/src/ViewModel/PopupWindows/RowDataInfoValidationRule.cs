/*
 * Validates a whole binding group, such as an edited row, by joining the Error text of every item
 * in the group, each of which must implement IDataErrorInfo. Validation fails with that joined
 * text as the message whenever it is not empty.
 */
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

namespace VnaApplication.ViewModel.PopupWindows
{
    public class RowDataInfoValidationRule : ValidationRule
    {
        public RowDataInfoValidationRule()
        {
        }

        public object DataContext { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // The cast throws if value is not a BindingGroup, and Cast throws during enumeration
            // if any item does not implement IDataErrorInfo.
            var validationErrors = ((BindingGroup)value).Items.Cast<IDataErrorInfo>();
            string errorMessage = string.Join(", ", validationErrors.Select(e => e.Error));
            if (!string.IsNullOrEmpty(errorMessage))
                return new ValidationResult(false, errorMessage);
            return ValidationResult.ValidResult;
        }
    }
}
