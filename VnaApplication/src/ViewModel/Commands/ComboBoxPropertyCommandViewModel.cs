/*
 * A numbered combo-box command whose entries are numbered 1 to N and whose selection is sent as
 * the SCPI parameter. SetInitParameters decides where N comes from: either the state's min/max
 * range for the key, or another state property named by the element's Max attribute. It then
 * subscribes to messages so the list is rebuilt when that count changes. A rebuild or a key change
 * only resyncs the selection from CurrentValue and DisplayedValue without sending anything. Only a
 * user assignment to SelectedItem sends a command through the undo/redo manager.
 */
namespace VnaApplication.ViewModel.Commands {
  using System;
  using System.Linq;
  using System.Xml.Linq;
  using System.Windows;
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
  using VnaApplication.ViewModel;
  using VnaApplication.ViewModel.Messages;
  using VnaApplication.ViewModel.Common;
  using VnaApplication.Model;
  using VnaApplication.Model.VnaStateTypes;
  using VnaApplication.ViewModel.Localization;
  using VnaApplication.Model.UndoRedo;
  using log4net;

  class ComboBoxPropertyCommandViewModel : PropertyCommandViewModel {
    /// <summary>
    /// True when the Max attribute ties the count to another state property, or when the path
    /// itself lies under a channel.
    /// </summary>
    public override bool IsPropertyChannelDepended { get { return _IsPropertyChannelDepended || PropertyPath.Contains(".Channel."); } }

    public int Max = 16;
    private int _MaxItemsInCombo = 0;
    private bool _IsPropertyChannelDepended;

    #region SelectedItem

    /// <summary>
    /// The setter sends a command, so internal resyncs write this backing field directly and raise
    /// the notification by hand.
    /// </summary>
    private ComboItem _SelectedItem;
    public ComboItem SelectedItem {
      get {
        return _SelectedItem;
      }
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

    private RadObservableCollection<ComboItem> _Items = new RadObservableCollection<ComboItem>();
    public RadObservableCollection<ComboItem> Items {
      get {
        return _Items;
      }
      set {
        _Items = value;
        RaisePropertyChanged("Items");
      }
    }
    #endregion Items

    /// <summary>
    /// The selected Id is applied as the parameter after the template refresh. The undo/redo task
    /// is not awaited.
    /// </summary>
    protected override void OnSendScpiCommand() {
      OnUpdateIsEnabled();
      UpdateScpiCommand();
      ScpiCommand.SetParameter(_SelectedItem.Id);
      UndoRedoManager.Instance.SendScpiCmd(ScpiCommand, UndoTemplate, PropertyPath).Forget();
    }

    public override void SetInitParameters(XElement xelement, string typeKey, string propertyPath, string scpiCmd, string undoCmd, string commandName) {
      base.SetInitParameters(xelement, typeKey, propertyPath, scpiCmd, undoCmd, commandName);
      // Commands prefixed ":GUI" get a GuiScpiCommand built from the messenger instead of the base
      // command.
      if (scpiCmd.StartsWith(":GUI")) {
        ScpiCommand = new GuiScpiCommand(this.MessengerInstance, ScpiCmd);
      }
      XAttribute maxAttr = xelement.Attribute("Max");
      if (maxAttr == null) {
        MinMaxValues mxvKey;
        if (ViewModelLocator.Instance.State.TryGetMinMaxItem(out mxvKey, (StateDataItemKey)Key)) {
          // The count is inclusive of both ends. For example, min 1 and max 4 give 4 items.
          OnMaxChanged(Convert.ToInt32(mxvKey.Max) - Convert.ToInt32(mxvKey.Min) + 1);
          // Min/max updates arrive on the property path, so the handler filters on channel, trace
          // and marker to react only to this command's key.
          MessengerInstance.Register<PropertyPathMessage>(this, PropertyPath, (e) => {
            if (Key.ChannelId == e.Channel && Key.TraceId == e.Trace && Key.MarkerNumber == e.Marker) OnMaxChanged(Convert.ToInt32(e.MaxValue) - Convert.ToInt32(e.MinValue) + 1);
          });
        } else {
          // Without a Max attribute, a min/max entry for the key is required, and its absence
          // aborts initialisation.
          throw new Exception(string.Format("Can't find MinMax value for key {0}", Key));
        }
      } else {
        _IsPropertyChannelDepended = true;
        object maxObj;
        // The Max attribute value is itself a state path, and its current value is the item count.
        ViewModelLocator.Instance.State.TryGetItem(out maxObj, maxAttr.Value, new int?[] { });
        OnMaxChanged(Convert.ToInt32(maxObj));
        MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken(maxAttr.Value), (e) => OnMaxChanged(Convert.ToInt32(e.Value)));
      }

    }

    /// <summary>
    /// Replaces the whole collection so bindings get a single Items change. Ids run from 1 to the
    /// count, and a count of zero or less leaves the list empty.
    /// </summary>
    private void OnMaxChanged(Int32 newMaxOfItems) {
      _MaxItemsInCombo = newMaxOfItems;
      Items = new RadObservableCollection<ComboItem>();
      for (uint i = 1; i <= _MaxItemsInCombo; i++) {
        // The loop variable is shared across iterations in a C# for loop, so each lambda captures
        // its own copy. Without it, every item would translate the final number.
        uint t = i;
        Items.Add(new ComboItem(i, new TranslatedItem(() => ViewModelLocator.Instance.LocalizationManager.Translate(string.Format("COMMAND_N{0}", t)))));
      }
      SetSelectedItem();
    }

    /// <summary>
    /// DisplayedValue wins when it matches an item different from CurrentValue's match. For
    /// example, a CurrentValue of 2 and a DisplayedValue of 3 select item 3. When neither matches,
    /// the old selection stays.
    /// </summary>
    private void SetSelectedItem() {
      var index = Items.FindIndex(i => i.Id == Convert.ToUInt32(CurrentValue));
      var index2 = Items.FindIndex(i => i.Id == Convert.ToUInt32(DisplayedValue));
      if (index2 != index && index2 != -1) {
        _SelectedItem = Items[index2];
        RaisePropertyChanged("SelectedItem");
      } else if (index != -1) {
        _SelectedItem = Items[index];
        RaisePropertyChanged("SelectedItem");
      }
    }


    /// <summary>
    /// Resyncs only after a selection exists, so an unset combo is not given one by a key change
    /// alone.
    /// </summary>
    protected override void OnKeyChanged() {
      if (Items != null && SelectedItem != null) {
        SetSelectedItem();
      }
    }

    protected override void UpdateScpiCommand() {
      base.UpdateScpiCommand();
      if (_SelectedItem != null) {
        ScpiCommand.SetParameter(_SelectedItem.Id);
      }
    }



  }
}
