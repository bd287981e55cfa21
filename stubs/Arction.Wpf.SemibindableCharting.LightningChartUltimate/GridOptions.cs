// Stand-in for the outside library Arction LightningChart Ultimate (not served here): grid options of
// the round (Smith / polar) axes. They hold colours and extra lines; nothing is drawn.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Arction.Wpf.SemibindableCharting
{
    public class GridOptions : DependencyObject
    {
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
            "Color", typeof(Color), typeof(GridOptions), new PropertyMetadata(Colors.Gray));

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }
    }

    public class GridOptionsRound : GridOptions
    {
        public static readonly DependencyProperty LabelsColorProperty = DependencyProperty.Register(
            "LabelsColor", typeof(Color), typeof(GridOptionsRound), new PropertyMetadata(Colors.Gray));

        public Color LabelsColor
        {
            get => (Color)GetValue(LabelsColorProperty);
            set => SetValue(LabelsColorProperty, value);
        }
    }

    /// <summary>Real or imaginary grid of a Smith axis.</summary>
    public class GridOptionsSmith : GridOptionsRound
    {
        /// <summary>Extra grid lines; null until set.</summary>
        public GridOptionsSmithExtraLineCollection CustomGridLines { get; set; }
    }

    /// <summary>Angular grid of a round axis.</summary>
    public class GridOptionsAngular : GridOptionsRound
    {
    }

    /// <summary>One extra grid line of a Smith grid, at Value.</summary>
    public class GridOptionsSmithExtraLine : GridOptionsRound
    {
        public double Value { get; set; }
    }

    public class GridOptionsSmithExtraLineCollection : List<GridOptionsSmithExtraLine>
    {
    }
}
