/*
 * A combo-box entry that pairs a fixed integer Id with a label, where label changes raise
 * PropertyChanged so bound controls refresh.
 */
using GalaSoft.MvvmLight;

namespace VnaApplication.ViewModel.Commands {
  public class CalKitComboItem : ViewModelBase {
    public int Id { get; private set; }

    private string _DisplayValue;
    public string DisplayValue {
      get { return _DisplayValue; }
      set {
        _DisplayValue = value;
        RaisePropertyChanged("DisplayValue");
      }
    }
    public CalKitComboItem(int id, string value) {
      this.Id = id;
      this.DisplayValue = value;
    }

    /// <summary>
    /// Returns the label so the combo box shows the text when no template is applied.
    /// </summary>
    public override string ToString() {
      return DisplayValue;
    }
  }
}
