using System.Windows.Controls;

namespace VnaApplication.View.Controls.TextBoxes
{
    /// <summary>
    /// Combo box of enum values; form windows (WindowWithFieldsToFill) handle its Enter key.
    /// </summary>
    public class EnumCombo : ComboBox
    {
    }
}
