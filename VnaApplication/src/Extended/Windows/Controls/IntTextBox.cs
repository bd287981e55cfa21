/*
 * Restricts the decimal box to whole numbers. Typed text must parse as an int, values are
 * truncated toward zero before formatting, and the format is fixed at "{0:0}" so stepping never
 * adds decimals. Rejected input beeps unless its last character is a carriage return.
 */
using System;
using System.Windows.Controls;
using System.Windows;

namespace Extended.Windows.Controls
{
    public class IntTextBox : DataEntryDoubleTextBox
    {
        public IntTextBox()
            : base()
        {
            this.Format = "{0:0}";
        }

        protected override void OnPreviewTextChanged(PreviewTextChangedEventArgs e)
        {
            if (e.Text.Length > 0)
            {
                int temp;
                if (!int.TryParse(e.Text, out temp) || char.IsWhiteSpace(e.Text[e.Text.Length - 1]))
                {
                    e.Handled = true;
                    if (e.Text[e.Text.Length - 1] != '\r')
                        System.Media.SystemSounds.Beep.Play();
                }
            }

            base.OnPreviewTextChanged(e);
        }

        public override double Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // The cast truncates toward zero, so 2.9 shows as "2" and -2.9 as "-2".
                base.Value = (int)value;
            }
        }

        protected override string BuildFormat(string oldValue, double newValue)
        {
            return "{0:0}";
        }

        protected override void StepValue(bool isUp)
        {
            base.StepValue(isUp);

            // When a step lands on 0, the caret moves to the start.
            if (Value == 0)
                this.CaretIndex = 0;
        }
    }
}
