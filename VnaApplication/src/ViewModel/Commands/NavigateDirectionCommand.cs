/*
 * Buttons that move between, maximise or add channels, traces and windows, with the target and
 * action parsed from the property path. Clicks act directly on the shared MultiWindowManager.
 * Enabled state is recomputed whenever the channel, trace, window count or layout messages arrive.
 */
using System;
using System.Diagnostics;
using System.Xml.Linq;
using VnaApplication.Model;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.Commands {
  public class NavigateDirectionCommand : ScpiCommandViewModel {
    /// <summary>
    /// All instances share the window manager singleton, which holds the active indices and counts.
    /// </summary>
    MultiWindowManager _MultiWindowManager = MultiWindowManager.Instance;

    private NavigationDirection _Direction;
    private NavigationObject _NavigationObject;

    /// <summary>
    /// The property path has the form "Object.Direction", for example "Channel.Next". Enum.Parse
    /// throws on an unknown name, and a path without a dot fails on the second part.
    /// </summary>
    public override void SetInitParameters(XElement element, string typeKey, string propertyPath, string scpiCmdTemplate, string undoTemplate, string commandName) {
      base.SetInitParameters(element, typeKey, propertyPath, scpiCmdTemplate, undoTemplate, commandName);
      var Splited = propertyPath.Split('.');
      this._NavigationObject = (NavigationObject)Enum.Parse(typeof(NavigationObject), Splited[0]);
      this._Direction = (NavigationDirection)Enum.Parse(typeof(NavigationDirection), Splited[1]);
      RegisterMessages();
      OnUpdateIsEnabled();
    }

    /// <summary>
    /// These are the state changes that can alter the counts or layout the enable rules depend on.
    /// </summary>
    private void RegisterMessages() {
      MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.NumChannels"),
        (e) => OnUpdateIsEnabled());
      MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.NumberOfTraces",
        (e) => OnUpdateIsEnabled());
      MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("GuiState.ActiveChannel"),
        (e) => OnUpdateIsEnabled());
      MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.NumberOfGraphWindows"),
        (e) => OnUpdateIsEnabled());
      MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.SplitToChannelsDisplayLayout"),
        (e) => OnUpdateIsEnabled());
      MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.SplitToTacesDisplayLayout"),
        (e) => OnUpdateIsEnabled());

    }

    /// <summary>
    /// Next and Prev need more than one item to move between. Allocate needs room below the
    /// constant limit. Channel Max needs more than one window, and Trace Max needs at least one
    /// trace. Window Max is also enabled in the single-window case when both layouts are D1. Window
    /// Allocate has no branch of its own and follows the window-count rule. Returns true when the
    /// object type was handled.
    /// </summary>
    protected override bool OnUpdateIsEnabled() {
      switch (_NavigationObject) {
        case NavigationObject.Channel:
          if (_Direction == NavigationDirection.Allocate) {
            IsEnabled = _MultiWindowManager.NumberOfChannels < Constants.NUMBER_OF_CHANNELS;
          } else {
            IsEnabled = _Direction == NavigationDirection.Max ? _MultiWindowManager.NumberOfWindows > 1 : _MultiWindowManager.NumberOfChannels > 1;
          }
          return true;
        case NavigationObject.Trace:
          if (_Direction == NavigationDirection.Allocate) {
            IsEnabled = _MultiWindowManager.GetNumberOfTraces() < Constants.NUMBER_OF_TRACES;
          } else {
            IsEnabled = _Direction == NavigationDirection.Max ? _MultiWindowManager.GetNumberOfTraces() >= 1 : _MultiWindowManager.GetNumberOfTraces() > 1;
          }
          return true;
        case NavigationObject.Window:
          if (_Direction == NavigationDirection.Max) {
            var state = ViewModelLocator.Instance.State;
            var traceSplit = (DISPLAY_LAYOUT)state.GetItem("state.SplitToTacesDisplayLayout");
            var channelSplit = (DISPLAY_LAYOUT)state.GetItem("state.SplitToChannelsDisplayLayout");
            IsEnabled = _MultiWindowManager.NumberOfWindows > 1 || (channelSplit == DISPLAY_LAYOUT.D1 && traceSplit == DISPLAY_LAYOUT.D1);
          } else {
            IsEnabled = _MultiWindowManager.NumberOfWindows > 1;
          }
          return true;
      }
      return false;
    }

    /// <summary>
    /// Wraps an index into 0 to maxNumber - 1. For example, 3 with a max of 3 gives 0, and -1 with
    /// a max of 3 gives 2. Callers only pass current ± 1.
    /// </summary>
    private int Cycle(int number, int maxNumber) {
      return number < 0 ? (maxNumber + number) % maxNumber : number % maxNumber;
    }

    protected override void OnClickCommand() {
      switch (_NavigationObject) {
        case NavigationObject.Channel: {
            int currentChannel = _MultiWindowManager.ActiveChannel;
            switch (_Direction) {
              case NavigationDirection.Next:
                _MultiWindowManager.ActiveChannel = Cycle(currentChannel + 1, _MultiWindowManager.NumberOfChannels);
                break;
              case NavigationDirection.Prev:
                _MultiWindowManager.ActiveChannel = Cycle(currentChannel - 1, _MultiWindowManager.NumberOfChannels);
                break;
              case NavigationDirection.Max:
                _MultiWindowManager.SetChannelMaximized();
                break;
              case NavigationDirection.Allocate:
                // Adding a channel just raises the count, and the manager handles the new channel.
                _MultiWindowManager.NumberOfChannels += 1;
                break;
            }
          }
          break;
        case NavigationObject.Trace: {
            int currentTrace = _MultiWindowManager.GetActiveTrace();
            switch (_Direction) {
              case NavigationDirection.Next:
                _MultiWindowManager.SetActiveTrace(Cycle(currentTrace + 1, _MultiWindowManager.GetNumberOfTraces()));
                break;
              case NavigationDirection.Prev:
                _MultiWindowManager.SetActiveTrace(Cycle(currentTrace - 1, _MultiWindowManager.GetNumberOfTraces()));
                break;
              case NavigationDirection.Max:
                _MultiWindowManager.SetTraceMaximized();
                break;
              case NavigationDirection.Allocate:
                _MultiWindowManager.SetNumberOfTraces((_MultiWindowManager.GetNumberOfTraces() + 1));
                break;
            }
          }
          break;
        // Windows have no Allocate branch, so that combination does nothing on click.
        case NavigationObject.Window: {
            int currentWindow = _MultiWindowManager.ActiveWindow;
            switch (_Direction) {
              case NavigationDirection.Next:
                _MultiWindowManager.ActiveWindow = Cycle(currentWindow + 1, _MultiWindowManager.NumberOfWindows);
                break;
              case NavigationDirection.Prev:
                _MultiWindowManager.ActiveWindow = Cycle(currentWindow - 1, _MultiWindowManager.NumberOfWindows);
                break;
              case NavigationDirection.Max:
                _MultiWindowManager.SetWindowMaximized();
                break;
            }
          }
          break;


      }
    }

  }

}
