// Stand-in for the outside library Arction LightningChart Ultimate (not served here): the event
// that lets the program format a polar axis's amplitude labels.
using System;

namespace Arction.Wpf.SemibindableCharting.Delegates
{
    public delegate void SupplyCustomAmplitudeStringEventHandler(object sender, SupplyCustomAmplitudeStringEventArgs e);

    public class SupplyCustomAmplitudeStringEventArgs : EventArgs
    {
        public SupplyCustomAmplitudeStringEventArgs(double value, string valueAsString)
        {
            Value = value;
            ValueAsString = valueAsString;
        }

        /// <summary>The amplitude to label.</summary>
        public double Value { get; }

        /// <summary>The label text; the handler replaces it.</summary>
        public string ValueAsString { get; set; }
    }
}
