// Stand-in for the outside library Telerik UI for WPF (not served here).
// The XAML of the project reaches these types through the prefix
// xmlns:telerik="http://schemas.telerik.com/2008/xaml/presentation".
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.ChartView")]
