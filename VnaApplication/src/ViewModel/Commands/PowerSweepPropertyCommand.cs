/*
 * A composite command that presents the frequency child or the power child, depending on the
 * active channel's sweep type. Path, SCPI, undo template, value, key, enabled state and displayed
 * value are all forwarded to that active child. The tooltip key switches to the power variant in
 * power sweeps. Child DisplayedValue changes and sweep-type messages re-raise notifications so
 * bindings follow the switch.
 */
namespace VnaApplication.ViewModel.Commands {
  using System.Xml.Linq;
  using Services.VnaApiInterface;
  using VnaApplication.ViewModel.Localization;
  using VnaApplication.ViewModel.Messages;
  using System.ComponentModel;
  using VnaApplication.Model;

  public class PowerSweepPropertyCommand : PropertyCommandViewModel {

    TranslatedItem _FrequencyTooltip;
    TranslatedItem _PowerTooltip;
    /// <summary>
    /// Captured once per type, so every instance reads the same state object.
    /// </summary>
    static State _State = ViewModelLocator.Instance.State;

    public override void SetInitParameters(XElement xelement, string typeKey, string propertyPath, string scpiCmd, string undoCmd, string commandName) {
      base.SetInitParameters(xelement, typeKey, propertyPath, scpiCmd, undoCmd, commandName);

      _FrequencyTooltip = TitleToolTip;
      _PowerTooltip = new TranslatedItem(() => Properties.Resources.ResourceManager.GetString(string.Format("POWER_{0}_T_P", CommandName)));

      // The weak-event manager re-raises each child's DisplayedValue change, because this
      // command's DisplayedValue is read from whichever child is active.
      foreach (var child in Children.Values) {
        PropertyChangedEventManager.AddHandler(child, Child_DisplayedValue_PropertyChanged, "DisplayedValue");
      }
    }

    private void Child_DisplayedValue_PropertyChanged(object sender, PropertyChangedEventArgs e) {
      RaisePropertyChanged("DisplayedValue");
    }


    public SweepType SweepType { get { return (SweepType)_State.GetItem("state.Channel.SweepType", MultiWindowManager.Instance.ActiveChannel); } }



    protected override void RegisterMessages() {
      base.RegisterMessages();
      // A sweep-type change switches the active child, so the tooltip and enabled binding are
      // refreshed.
      MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.SweepType",
        (e) => {
          UpdateTooltip();
          RaisePropertyChanged("IsEnabled");
        });
      UpdateDisplayValue();
      RaisePropertyChanged("IsEnabled");
    }


    private void UpdateTooltip() {
      // The callback checks the sweep type each time it runs, so the tooltip text follows later
      // sweep changes.
      TitleToolTip.UpdateCallback = () => SweepType == SweepType.POWer ? Properties.Resources.ResourceManager.GetString(string.Format("POWER_{0}_T_P", CommandName)) :
        Properties.Resources.ResourceManager.GetString(string.Format(TOOL_TIP_FORMAT, CommandName));
      UpdateDisplayValue();
    }

    public PropertyCommandViewModel ActiveChild {
      get {
        // Linear, logarithmic and segment sweeps use the frequency child, and power sweeps use the
        // power child. Any other type throws.
        switch (SweepType) {
          case SweepType.LINear:
          case SweepType.LOGarithmic:
          case SweepType.SEGMent:
            return Children["COMMAND_FREQUENCY"] as PropertyCommandViewModel;
          case SweepType.POWer:
            return Children["COMMAND_POWER"] as PropertyCommandViewModel;
          default:
            throw new System.NotSupportedException(string.Format("No handler for SweepType({0})", SweepType));
        }
      }
    }
    #region Redirect Properties from the ActiveChild

    /// <summary>
    /// The setter ignores its value and only notifies, because the path always comes from the
    /// active child.
    /// </summary>
    public override string PropertyPath { get { return ActiveChild.PropertyPath; } set { RaisePropertyChanged("PropertyPath"); } }

    public override string ScpiCmd { get { return ActiveChild.ScpiCmd; } set { } }

    public override string UndoTemplate { get { return ActiveChild.UndoTemplate; } set { } }

    /// <summary>
    /// Opens the active child's data-entry popup when its command allows it.
    /// </summary>
    protected override void OnClickCommand() {
      if (ActiveChild.PopupDataEntryCommand.CanExecute(null))
        ActiveChild.PopupDataEntryCommand.Execute(null);
    }


    public override object CurrentValue { get { return ActiveChild.CurrentValue; } set { ActiveChild.CurrentValue = value; RaisePropertyChanged("CurrentValue"); } }

    /// <summary>
    /// The key is stored on the active child, then the value, tooltip and message subscriptions are
    /// refreshed for it.
    /// </summary>
    public override PropertyKey Key { get { return ActiveChild.Key; } set { ActiveChild.Key = value; UpdateValue(); UpdateTooltip(); RegisterMessages(); } }

    public override bool IsEnabled { get { return ActiveChild.IsEnabled; } set { ActiveChild.IsEnabled = value; RaisePropertyChanged("IsEnabled"); } }

    public override string DisplayedValue {
      get { return ActiveChild.DisplayedValue; }
    }
    #endregion

  }
}
