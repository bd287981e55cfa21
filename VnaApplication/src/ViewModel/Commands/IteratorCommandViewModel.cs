namespace VnaApplication.ViewModel.Commands {
  using System;
  using System.Linq;
  using System.Text;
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
  using VnaApplication.Model;

  /// <summary>
  /// Expands one SCPI template and its undo template into a chain of commands, with {itr} replaced
  /// by each integer from MinValue to MaxValue.
  /// </summary>
  public class IteratorCommandViewModel : ScpiCommandViewModel {

    public int MinValue { get; private set; }

    public int MaxValue { get; private set; }

    private string _InitUndoTemplate;
    private string _InitScpiTemplate;

    protected override void UpdateScpiCommand() {
      base.UpdateScpiCommand();


      // The bounds are re-evaluated on every refresh, so they can follow other state properties.
      MinValue = Convert.ToInt32(ScpiCommand.ParsePropertiesString(XElement.Attribute("MinValue").Value));
      MaxValue = Convert.ToInt32(ScpiCommand.ParsePropertiesString(XElement.Attribute("MaxValue").Value));

      // The originals are cached once, because Template and UndoTemplate are overwritten with the
      // expanded text below.
      if (_InitScpiTemplate == null) _InitScpiTemplate = ScpiCommand.Template.Trim();
      if (_InitUndoTemplate == null) _InitUndoTemplate = UndoTemplate.Trim();
      var sb = new StringBuilder();

      // For example, ":A{itr}" with bounds 1 to 3 becomes ":A1;:A2;:A3;". A MinValue above
      // MaxValue yields an empty command.
      for (int itr = MinValue; itr <= MaxValue; itr++ ) {
        sb.Append(_InitScpiTemplate.Replace("{itr}", itr.ToString()));
        if (_InitScpiTemplate.Last() != ';') sb.Append(";");
      }
      ScpiCommand.Template = sb.ToString();
      sb.Clear();
      for (int itr = MinValue; itr <= MaxValue; itr++) {
        sb.Append(_InitUndoTemplate.Replace("{itr}", itr.ToString()));
        // Undo parts always get a separator, even if the template already ends in ';'.
        sb.Append(";");
      }
      UndoTemplate = sb.ToString();
    }



  }
}
