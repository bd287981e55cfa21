/*
 * A combo box listing the calibration kits by label, with Ids 1 to NUMBER_OF_CAL_KITS and the
 * chosen Id sent as the SCPI parameter. SetInitParameters builds one item per kit from the generic
 * vector state. It subscribes to each kit's label, so a rename of any kit reloads every label.
 * Selection is kept in step with the inherited SelectedKitId by writing the backing field, so
 * those resyncs send no command.
 */
namespace VnaApplication.ViewModel.Commands {
  using System.Linq;
  using System.Xml.Linq;
  using System.Windows;
  using System.Collections.ObjectModel;
  using GalaSoft.MvvmLight;
  using GalaSoft.MvvmLight.Command;
  using GalaSoft.MvvmLight.Messaging;
  using Telerik.Windows.Data;
  using Telerik.Windows.Controls;
  using Telerik.Windows.Controls.Docking;
  using Telerik.Windows.Controls.ChartView;
  using Arction.Wpf.SemibindableCharting;
  using Arction.Wpf.SemibindableCharting.Axes;
  using Services.VnaApiInterface;
  using VnaApplication.Model;
  using VnaApplication.ViewModel.Messages;

  public class DynamicComboBoxPropertyKitCommandViewModel : PropertyKitCommandViewModel {

    #region SelectedItem

    private CalKitComboItem _SelectedItem;
    public CalKitComboItem SelectedItem {
      get {
        return _SelectedItem;
      }
      // A user selection sends the kit Id, whereas internal resyncs bypass this setter.
      set {
        _SelectedItem = value;
        RaisePropertyChanged("SelectedItem");
        if (SelectedItem != null) {
          SendValue = SelectedItem.Id;
          SendScpiCommand();
        }
      }
    }
    #endregion SelectedItem

    #region Items

    private ObservableCollection<CalKitComboItem> _Items = new ObservableCollection<CalKitComboItem>();
    public ObservableCollection<CalKitComboItem> Items {
      get {
        return _Items;
      }
      set {
        _Items = value;
        RaisePropertyChanged("Items");
      }
    }
    #endregion Items

    

    public override void SetInitParameters(XElement xelement, string typeKey, string propertyPath, string scpiCmd, string undoCmd, string commandName) {
      base.SetInitParameters(xelement, typeKey, propertyPath, scpiCmd, undoCmd, commandName);
      for (int i = 0; i < Constants.NUMBER_OF_CAL_KITS; ++i) {
        string calLabelStr = "state.CalibrationKits[" + i + "].Label";
        string displayValue = (string)ViewModelLocator.Instance.State.GenericVectorsState.GetValue(calLabelStr);
        // Kit index i in the state vector maps to Id i + 1, so the list is ordered and Items[i] is
        // kit i.
        CalKitComboItem newItem = new CalKitComboItem(i + 1, displayValue);
        Items.Add(newItem);
        // Any label change reloads all labels rather than only the one that changed.
        MessengerInstance.Register<UpdateGenericPropertyMessage>(this, UpdateGenericPropertyMessage.GenerateToken(calLabelStr),
          (e) => loadCalKitLabels());
      }


      loadCalKitLabels();
    }

    /// <summary>
    /// Relies on Items holding one entry per kit in index order. First throws if SelectedKitId is
    /// outside 1 to NUMBER_OF_CAL_KITS.
    /// </summary>
    private void loadCalKitLabels() {
      for (int i = 0; i < Constants.NUMBER_OF_CAL_KITS; ++i) {
        string calLabelStr = "state.CalibrationKits[" + i + "].Label";
        string displayValue = (string)ViewModelLocator.Instance.State.GenericVectorsState.GetValue(calLabelStr);
        Items[i].DisplayValue = displayValue;
      }
      _SelectedItem = Items.First(c => c.Id == SelectedKitId);
      RaisePropertyChanged("SelectedItem");
    }

    protected override void SelectedKitIdChanged() {
      // Does nothing before initialisation or while nothing is selected.
      if (Items == null || SelectedItem == null) return;
      _SelectedItem = Items.First(c => c.Id == SelectedKitId);
      RaisePropertyChanged("SelectedItem");
      UpdateDisplayValue();
    }


  }
}
