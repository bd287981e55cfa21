/*
 * A text box for decimal numbers that filters typed text and lets the user step the value up or
 * down with the arrow keys or two commands. With no Step, the amount is the place value of the
 * digit at the caret. With a numeric Step, the value is snapped to the step grid. With a
 * space-separated Step, a FixStepSeries supplies the neighbouring values. Each step clamps to
 * MinValue and MaxValue, beeps when it cannot move, and rebuilds Format so typed decimals are
 * kept; it then writes Value, which formats Text. DataReady reports the value after a command
 * step, or once when a stepping arrow key is released.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.Windows.Input;
using System.Globalization;
using VnaApplication.Model;

namespace Extended.Windows.Controls
{
    /// <summary>
    /// System.Windows.Controls.TextBox descendant to enter decimal values
    /// </summary>
    public class DataEntryDoubleTextBox : PreviewTextBox
    {
        /// <summary>
        /// Defines whether the step up is allowed
        /// </summary>
        public static readonly DependencyProperty IsStepUpEnabledProperty = DependencyProperty.Register(
            "IsStepUpEnabled", typeof(bool), typeof(DataEntryDoubleTextBox), new PropertyMetadata(true));

        /// <summary>
        /// Defines whether the "0" is a end of range of possible values
        /// </summary>
        public static readonly DependencyProperty CanSetToZeroProperty = DependencyProperty.Register(
            "CanSetToZero", typeof(bool), typeof(DataEntryDoubleTextBox), new PropertyMetadata(true));

        /// <summary>
        /// Step is untyped. Null selects caret-based stepping, a string containing a space is read
        /// as a FixStepSeries, and anything else is converted to a double step size.
        /// </summary>
        public static readonly DependencyProperty StepProperty = DependencyProperty.Register(
            "Step", typeof(object), typeof(DataEntryDoubleTextBox), new PropertyMetadata(null));

        /// <summary>
        /// Defines whether the step down is allowed
        /// </summary>
        public static readonly DependencyProperty IsStepDownEnabledProperty = DependencyProperty.Register(
            "IsStepDownEnabled", typeof(bool), typeof(DataEntryDoubleTextBox), new PropertyMetadata(true));

        /// <summary>
        /// Defines the minimum possible value, which can be entried to the TextBox
        /// </summary>
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
            "MinValue", typeof(double), typeof(DataEntryDoubleTextBox), new PropertyMetadata(double.MinValue));

        /// <summary>
        /// Defines the maximum possible value, which can be entried to the TextBox
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register(
            "MaxValue", typeof(double), typeof(DataEntryDoubleTextBox), new PropertyMetadata(double.MaxValue));

        /// <summary>
        /// Gets the culture specific decimal separator
        /// </summary>
        public static string CurrencyDecimalSeparator { get => CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator; }

        /// <summary>
        /// Gets or sets a string format for the double value
        /// </summary>
        public string Format
        {
            get { return _format; }
            set { _format = value; }
        }

        /// <summary>
        /// Composite format used by the Value setter. It starts as "{0:00.00}" and is replaced by
        /// BuildFormat before each stepped write.
        /// </summary>
        private string _format;

        /// <summary>
        /// Raised by NotifyChange after a step command and after a stepping arrow key is released.
        /// Typed text does not raise it.
        /// </summary>
        public event ChangedEventHandler DataReady;


        /// <summary>
        /// Marks a pending text change handled unless it parses as a double with no trailing
        /// whitespace, then passes it to the base handler. A lone "-", "+" or decimal separator is
        /// let through so a number can be typed from its first character.
        /// </summary>
        protected override void OnPreviewTextChanged(PreviewTextChangedEventArgs e)
        {
            if (e.Text.Length > 0 && e.Text != "-" && e.Text != "+" && e.Text != CurrencyDecimalSeparator)
            {
                double temp;
                if (!Double.TryParse(e.Text, out temp) || Char.IsWhiteSpace(e.Text[e.Text.Length - 1]))
                {
                    e.Handled = true;
                }
            }

            base.OnPreviewTextChanged(e);
        }

        /// <summary>
        /// Gets or sets the value as double
        /// </summary>
        public virtual double Value
        {
            // Text that does not parse as a double reads as 0, so an empty or partly typed box has
            // Value 0.
            get { 
                double v;
                if (Double.TryParse(Text, out v))
                    return v;
                else return 0;
            }
            set { 
                // Only formats into Text and applies no MinValue or MaxValue limit, so the
                // stepping code clamps first. With the initial format, 3.5 becomes "03.50".
                Text = string.Format(Format, value); 
            }
        }

        /// <summary>
        /// Gets the target of the step up operation
        /// </summary>
        public System.Windows.Input.ICommand StepUpCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the target of the step down operation
        /// </summary>
        public System.Windows.Input.ICommand StepDownCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Both commands step first and then raise DataReady. Step enablement depends on
        /// CaretIndex, so it is recomputed on load and whenever the selection or caret moves.
        /// </summary>
        public DataEntryDoubleTextBox()
        {
            this.StepUpCommand = new RealyCommand(e =>
            {
                this.StepUp();
                NotifyChange();
            });
            this.StepDownCommand = new RealyCommand(e => { this.StepDown(); NotifyChange(); });
            this.Format = "{0:00.00}";
            this.SelectionChanged += (o, e) => UpdateStepEnables();
            this.Loaded += (o, e) => UpdateStepEnables();
        }

        private void DoubleTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            this.UpdateStepEnables();
        }


        /// <summary>
        /// Does nothing when step-down is disabled. A null Step means caret-based stepping.
        /// </summary>
        private void StepDown()
        {
            if (IsStepDownEnabled)
            {
                if (this.Step == null)
                {
                    this.StepValue(false);
                }
                else
                {
                    FixedStepDown();
                }
            }
        }

        /// <summary>
        /// For a space-separated Step, the series is positioned at the current value and its
        /// previous entry is taken; a null previous entry only beeps.
        /// </summary>
        private void FixedStepDown()
        {
            if (Step.ToString().Contains(" "))
            {
                var fstepSerries = new FixStepSeries(Step as string, MaxValue);
                fstepSerries.CurrentValue = this.Value;

                var newVal = fstepSerries.PrevValue;

                if (newVal == null)
                    System.Media.SystemSounds.Beep.Play();
                else
                {
                    Format = BuildFormat(Text, newVal.Value);
                    Value = newVal.Value;
                }
            }
            else
            {
                // With a numeric Step, a caret left of the digit just before the separator steps
                // the digit under the caret instead. For "12.50" the separator is at 2, so caret 0
                // or 1 goes to StepValue, while caret 2 or later uses Step. With no separator
                // IndexOf gives -1, so Step is always used.
                int caretIndex = this.CaretIndex;

                int decPointIndex = this.Text.IndexOf(CurrencyDecimalSeparator);

                if (caretIndex <= decPointIndex - 1)
                {
                    this.StepValue(false);
                    return;
                }

                // The value is first snapped to the Step grid. If snapping did not land below the
                // current value, one step is subtracted. If it landed below, the snapped value is
                // itself the step down.
                var oldVal = (double)MathHelper.RoundValueByStep(Step, this.Value);

                var step = Convert.ToDouble(Step);

                double newValue;
                if (oldVal > MinValue)
                {
                    if (oldVal >= Value)
                        newValue = oldVal - step;
                    else
                        newValue = oldVal;

                    newValue = CheckMinMax(newValue);
                }
                else
                {
                    // At or below MinValue the value is pinned to MinValue and the box beeps.
                    newValue = MinValue;
                    System.Media.SystemSounds.Beep.Play();
                }
                Format = BuildFormat(Text, newValue);

                // Crossing from non-negative to negative adds a leading '-', so the caret moves
                // right one place to stay on the same digit.
                if (Value >= 0 && newValue < 0)
                    caretIndex++;

                Value = newValue;

                // Writing Value rewrote Text and moved the caret, so the saved position is put
                // back.
                CaretIndex = caretIndex;
            }
        }

        /// <summary>
        /// Mirrors StepDown: disabled means no action, and a null Step selects caret-based
        /// stepping.
        /// </summary>
        private void StepUp()
        {
            if (IsStepUpEnabled)
            {
                if (this.Step == null)
                {
                    this.StepValue(true);
                }
                else
                {
                    FixedStepUp();
                }
            }
        }

        /// <summary>
        /// Clamps to the range [MinValue, MaxValue] and beeps only when a clamp happens. A value
        /// already in range comes back unchanged.
        /// </summary>
        private double CheckMinMax(double newValue)
        {
            if (newValue < MinValue)
            {
                newValue = MinValue;
                System.Media.SystemSounds.Beep.Play();
            }
            else if (newValue > MaxValue)
            {
                newValue = MaxValue;
                System.Media.SystemSounds.Beep.Play();
            }
            return newValue;
        }

        private void FixedStepUp()
        {
            if (Step.ToString().Contains(" "))
            {
                var fstepSerries = new FixStepSeries(Step as string, MaxValue);
                fstepSerries.CurrentValue = this.Value;

                double newVal;
                // If setting CurrentValue left it equal to Value, the next entry is taken. If the
                // series moved it, the value it settled on becomes the new value.
                if (fstepSerries.CurrentValue == this.Value)
                    newVal = fstepSerries.NextValue;
                else
                    newVal = fstepSerries.CurrentValue;

                Format = BuildFormat(Text, newVal);
                Value = newVal;
            }
            else
            {
                int caretIndex = this.CaretIndex;

                int decPointIndex = Text.IndexOf(CurrencyDecimalSeparator);

                if (caretIndex <= decPointIndex - 1)
                {
                    this.StepValue(true);
                    return;
                }

                var oldVal = (double)MathHelper.RoundValueByStep(Step, this.Value);

                var step = Convert.ToDouble(Step);

                double newValue;
                if (oldVal < MaxValue)
                {
                    if (oldVal <= Value)
                        newValue = oldVal + step;
                    else
                        newValue = oldVal;

                    newValue = CheckMinMax(newValue);
                }
                else
                {
                    newValue = MaxValue;
                    System.Media.SystemSounds.Beep.Play();
                }
                Format = BuildFormat(Text, newValue);

                // Crossing from negative to non-negative drops the '-', so the caret moves left
                // one place.
                if (Value < 0 && newValue >= 0)
                    caretIndex--;

                Value = newValue;

                CaretIndex = caretIndex;
            }
        }

        /// <summary>
        /// Returns the place value of the digit to the right of caretIndex; a missing separator is
        /// treated as sitting at the end of the string. For "12.50", caret 0 gives 10, caret 1
        /// gives 1, caret 2 (just before the separator) gives 0.1, caret 3 gives 0.1 and caret 4
        /// gives 0.01. For "12", caret 0 gives 10 and caret 2 gives 0.1.
        /// </summary>
        private static double GetDiff(string str, int caretIndex)
        {
            int decIndex = str.IndexOf(CurrencyDecimalSeparator);
            bool isDecOnRight = (decIndex == -1);
            if (isDecOnRight)
                decIndex = str.Length;

            int right = decIndex - caretIndex;
            double pow = 0;
            if (right == 0)
            {
                if (isDecOnRight)
                {
                    pow = -1;
                }
                else
                {
                    right--;
                }
            }
            else if (right > 0)
                pow = -1;


            double diff = Math.Pow(10, right + pow);
            return diff;
        }

        /// <summary>
        /// Caret-based stepping adds or subtracts the place value of the digit next to the caret,
        /// so moving the caret chooses which digit changes.
        /// </summary>
        protected virtual void StepValue(bool isUp)
        {
            var caretIndex = this.CaretIndex;

            var decimalIndex = this.Text.IndexOf(CurrencyDecimalSeparator);

            if (Text.Length > 0)
            {
                double diff;
                // With the caret before a leading sign, the digit after the sign is stepped.
                if ((Text[0] == '-' || Text[0] == '+') && caretIndex == 0)
                {
                    if (!(Text.Length < caretIndex + 1))
                    {
                        diff = GetDiff(Text, caretIndex + 1);
                    }
                    else
                    {
                        System.Media.SystemSounds.Beep.Play();
                        return;
                    }
                }
                else
                {
                    // With the caret directly before the separator, the digit to its left is
                    // stepped. Caret 2 in "12.50" gives 1 rather than 0.1.
                    if (decimalIndex == caretIndex && decimalIndex >= 1)
                    {
                        diff = GetDiff(Text, caretIndex - 1);
                    }
                    else
                    {
                        diff = GetDiff(Text, caretIndex);
                    }
                }

                if (!isUp)
                    diff = -diff;

                double newValue = this.Value + diff;

                // When zero is not allowed or the range is non-negative, a step that would take a
                // single leading unit to zero moves down one place instead. With Value 1 and diff
                // -1, the ratios are 1 and 0, so the new value is 1 - 0.1 = 0.9 and the caret
                // moves right.
                if (!CanSetToZero || MinValue >= 0)
                {
                    int oldVal = (int)Math.Abs(Value / diff);
                    int oldNextVal = (int)Math.Abs(newValue / diff);

                    if (oldVal == 1 && oldNextVal == 0)
                    {
                        newValue = Value + (diff / 10);
                        caretIndex++;
                    }
                    newValue = Math.Min(MaxValue, Math.Max(MinValue, newValue));
                    // A step that still reaches zero while CanSetToZero is false keeps the old
                    // value.
                    if (!CanSetToZero && newValue == 0)
                    {
                        newValue = Value;
                    }
                }
                else
                    newValue = Math.Min(MaxValue, Math.Max(MinValue, newValue));

                // Keeps at least as many decimals as the current text shows before Value rewrites
                // Text.
                Format = BuildFormat(Text, newValue);

                string strBefore = this.Text;
                this.Value = newValue;

                // Text that did not change means the step had no visible effect, for example when
                // clamped at a limit, so the box beeps.
                if (strBefore == Text)
                    System.Media.SystemSounds.Beep.Play();

                // When the length changes, the caret is shifted by the length difference. It is
                // then moved back one if that puts it at the end, and forward one otherwise.
                if (strBefore.Length != Text.Length)
                {
                    this.CaretIndex = Math.Max(0, caretIndex + Text.Length - strBefore.Length);

                    if (this.CaretIndex == Text.Length)
                        this.CaretIndex--;
                    else if (this.CaretIndex < Text.Length)
                        this.CaretIndex ++;
                }
                else this.CaretIndex = caretIndex;

                this.Focus();
            }
        }

        /// <summary>
        /// Defines whether the step up is allowed
        /// </summary>
        public bool IsStepUpEnabled
        {
            get { return (bool)GetValue(IsStepUpEnabledProperty); }
            set { SetValue(IsStepUpEnabledProperty, value); }
        }

        /// <summary>
        /// Defines whether the "0" is a end of range of possible values
        /// </summary>
        public bool CanSetToZero
        {
            get { return (bool)GetValue(CanSetToZeroProperty); }
            set { SetValue(CanSetToZeroProperty, value); }
        }

        /// <summary>
        /// Gets or sets step
        /// </summary>
        public object Step
        {
            get { return this.GetValue(StepProperty); }
            set { this.SetValue(StepProperty, value); }
        }

        /// <summary>
        /// Defines whether the step down is allowed
        /// </summary>
        public bool IsStepDownEnabled
        {
            get { return (bool)GetValue(IsStepDownEnabledProperty); }
            set { SetValue(IsStepDownEnabledProperty, value); }
        }

        /// <summary>
        /// The decimal part kept is the longer of the current text's and the new value's default
        /// string; the integer part is written as a single 0, so leading zeros from the initial
        /// format are dropped. For old "12.50" and new 12.6 the parts are ".50" and ".6", giving
        /// "{0:0.00}" and the text "12.60".
        /// </summary>
        protected virtual string BuildFormat(string oldValue, double newValue)
        {
            string longest = GetLongestDecPart(oldValue, newValue.ToString());
            string newDecFormatPart = Regex.Replace(longest, "\\d", "0");
            string newFormat = "{0:0" + newDecFormatPart + "}";
            return newFormat;
        }

        /// <summary>
        /// Returns "." plus the text after the first separator, or "" when there is none. The "."
        /// is the format-string decimal placeholder, not the culture separator.
        /// </summary>
        private static string GetDecPart(string str)
        {
            string decPart = "";
            if (str.Contains(CurrencyDecimalSeparator))
                decPart = "." + str.Split(CurrencyDecimalSeparator[0])[1];
            return decPart;
        }

        private static string GetLongestDecPart(string oldValue, string newValue)
        {
            string oldDecPart = GetDecPart(oldValue);
            string newDecPart = GetDecPart(newValue);
            return oldDecPart.Length > newDecPart.Length ? oldDecPart : newDecPart;
        }

        /// <summary>
        /// Processes a System.Windows.Input.Key.Up or System.Windows.Input.Key.Down key.
        /// </summary>
        /// <param name="e">An System.Windows.Input.KeyEventArgs that contains event data.</param>
        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            // Enablement is refreshed for the current caret and value before it is checked.
            UpdateStepEnables();
            // Records a stepping arrow press for OnKeyUp. The step methods are called for every Up
            // or Down press and do nothing themselves when disabled.
            if (e.Key == Key.Up && IsStepUpEnabled || e.Key == Key.Down && IsStepDownEnabled)
                _steppedByKey = true;
            if (e.Key == Key.Up)
                this.StepUp();
            else if (e.Key == Key.Down)
                this.StepDown();
        }

        /// <summary>
        /// Set by a stepping arrow key-down and cleared by the matching key-up.
        /// </summary>
        private bool _steppedByKey;

        /// <summary>
        /// Up is allowed only below MaxValue and down only above MinValue, judged on the parsed
        /// text, so text that does not parse is judged as 0.
        /// </summary>
        private void UpdateStepEnables()
        {
            IsStepUpEnabled = Value < MaxValue && GetDiff(Text, CaretIndex) != 0;
            IsStepDownEnabled = Value > MinValue && GetDiff(Text, CaretIndex) != 0;
        }

        protected override void OnKeyUp(System.Windows.Input.KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // A held arrow key repeats key-down but releases once, so DataReady fires once per
            // release rather than once per step. The flags may already be false here when the
            // last step reached MinValue or MaxValue, so whether a step was taken is kept.
            if ((e.Key == Key.Up || e.Key == Key.Down) && _steppedByKey)
            {
                _steppedByKey = false;
                NotifyChange();
            }
        }

        public double MinValue
        {
            get { return (double)GetValue(MinValueProperty); }
            set { SetValue(MinValueProperty, value); }
        }

        public double MaxValue
        {
            get { return (double)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }

        /// <summary>
        /// Sends Value as parsed back from Text, so handlers get the number as it is displayed
        /// after formatting.
        /// </summary>
        private void NotifyChange()
        {
            if (DataReady != null)
                DataReady(this, new DataReadyEvetArgs(this.Value));
        }

        public delegate void ChangedEventHandler(Object sender, DataReadyEvetArgs e);
    }
    /// <summary>
    /// Carries the value parsed from the box's text when DataReady is raised.
    /// </summary>
    public class DataReadyEvetArgs : EventArgs
    {
        public DataReadyEvetArgs(double data)
        {
            Data = data;
        }
        public double Data { get; private set; }
    }
}
