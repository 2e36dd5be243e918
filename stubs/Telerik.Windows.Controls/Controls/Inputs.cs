// Stand-in for Telerik UI for WPF, written from the project's callers: input controls on WPF's
// ComboBox, TextBox, RangeBase, DatePicker, Calendar and ProgressBar.
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A combo box; when editable and FilterOperator is set, typing narrows the items to those whose
    /// text matches.
    /// </summary>
    public class RadComboBox : ComboBox
    {
        public static readonly DependencyProperty FilterOperatorProperty = DependencyProperty.Register(
            nameof(FilterOperator), typeof(FilterOperator?), typeof(RadComboBox));

        public RadComboBox()
        {
            AddHandler(TextBoxBase.TextChangedEvent, new TextChangedEventHandler(OnEditTextChanged));
        }

        public FilterOperator? FilterOperator
        {
            get { return (FilterOperator?)GetValue(FilterOperatorProperty); }
            set { SetValue(FilterOperatorProperty, value); }
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
            if (Items.Filter != null)
            {
                Items.Filter = null;
            }
        }

        private void OnEditTextChanged(object sender, TextChangedEventArgs e)
        {
            // Only the user's typing filters; text set by a selection or by code does not.
            if (FilterOperator == null || !IsEditable || !IsKeyboardFocusWithin || !Items.CanFilter)
            {
                return;
            }

            string text = Text;
            if (SelectedItem != null && ItemText(SelectedItem) == text)
            {
                return;
            }

            FilterOperator op = FilterOperator.Value;
            Items.Filter = string.IsNullOrEmpty(text) ? null : new Predicate<object>(item => FilterText.Matches(op, ItemText(item), text));
            IsDropDownOpen = true;
        }

        private string ItemText(object item)
        {
            if (string.IsNullOrEmpty(DisplayMemberPath))
            {
                return item?.ToString();
            }
            return MemberPath.GetValue(item, DisplayMemberPath)?.ToString();
        }
    }

    /// <summary>
    /// A text box for a number; Value is the parsed text. A Mask "#N" allows up to N digits and
    /// nothing else.
    /// </summary>
    public class RadMaskedNumericInput : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(double?), typeof(RadMaskedNumericInput),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValuePropertyChanged));

        private bool parsing;

        public double? Value
        {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public string Mask { get; set; }

        public event EventHandler<RadRoutedEventArgs> ValueChanged;

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            bool digitsOnly = !string.IsNullOrEmpty(Mask);
            foreach (char c in e.Text)
            {
                bool allowed = char.IsDigit(c) || (!digitsOnly && (c == '-' || c == '.' || c == ','
                    || NumberFormatInfo.CurrentInfo.NumberDecimalSeparator.IndexOf(c) >= 0));
                if (!allowed)
                {
                    e.Handled = true;
                    return;
                }
            }

            if (digitsOnly && int.TryParse(new string(Mask.Where(char.IsDigit).ToArray()), out int maxDigits)
                && Text.Length - SelectionLength + e.Text.Length > maxDigits)
            {
                e.Handled = true;
                return;
            }
            base.OnPreviewTextInput(e);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            parsing = true;
            try
            {
                Value = NumberText.Parse(Text);
            }
            finally
            {
                parsing = false;
            }
        }

        private static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var input = (RadMaskedNumericInput)d;
            if (!input.parsing)
            {
                input.Text = input.Value?.ToString(CultureInfo.CurrentCulture) ?? string.Empty;
            }
            input.ValueChanged?.Invoke(input, new RadRoutedEventArgs(input));
        }
    }

    /// <summary>
    /// Empty body: in this stub the class is a plain WPF TextBox with no Mask or Value, so typed
    /// text is neither checked nor formatted, unlike Telerik's RadMaskedTextInput, which checks and
    /// formats input against its Mask.
    /// </summary>
    public class RadMaskedTextInput : TextBox
    {
    }

    /// <summary>
    /// Base of the numeric range controls; unbounded unless Minimum and Maximum are given.
    /// </summary>
    public abstract class RadRangeBase : RangeBase
    {
        static RadRangeBase()
        {
            MinimumProperty.OverrideMetadata(typeof(RadRangeBase), new FrameworkPropertyMetadata(double.MinValue));
            MaximumProperty.OverrideMetadata(typeof(RadRangeBase), new FrameworkPropertyMetadata(double.MaxValue));
            SmallChangeProperty.OverrideMetadata(typeof(RadRangeBase), new FrameworkPropertyMetadata(1d));
        }
    }

    /// <summary>
    /// A number box with up and down buttons (template in Themes/generic.xaml).
    /// </summary>
    public class RadNumericUpDown : RadRangeBase
    {
        private TextBox text;
        private int? numberDecimalDigits;

        static RadNumericUpDown()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadNumericUpDown), new FrameworkPropertyMetadata(typeof(RadNumericUpDown)));
        }

        public bool IsInteger { get; set; }

        public int NumberDecimalDigits
        {
            get { return numberDecimalDigits ?? NumberFormatInfo.CurrentInfo.NumberDecimalDigits; }
            set { numberDecimalDigits = value; }
        }

        private int Digits => IsInteger ? 0 : NumberDecimalDigits;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART_Up") is ButtonBase up)
            {
                up.Click += (s, e) => Step(SmallChange);
            }
            if (GetTemplateChild("PART_Down") is ButtonBase down)
            {
                down.Click += (s, e) => Step(-SmallChange);
            }
            text = GetTemplateChild("PART_Text") as TextBox;
            if (text != null)
            {
                text.LostFocus += (s, e) => ReadText();
                text.KeyDown += OnTextKeyDown;
                ShowValue();
            }
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            ShowValue();
        }

        private void OnTextKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Enter:
                    ReadText();
                    break;
                case Key.Up:
                    Step(SmallChange);
                    e.Handled = true;
                    break;
                case Key.Down:
                    Step(-SmallChange);
                    e.Handled = true;
                    break;
            }
        }

        private void Step(double change)
        {
            ReadText();
            Value = Math.Round(Value + change, Digits);
        }

        private void ReadText()
        {
            double? parsed = text == null ? null : NumberText.Parse(text.Text);
            if (parsed.HasValue)
            {
                Value = Math.Round(parsed.Value, Digits);
            }
            ShowValue();
        }

        private void ShowValue()
        {
            if (text != null)
            {
                text.Text = Value.ToString("F" + Digits, CultureInfo.CurrentCulture);
            }
        }
    }

    /// <summary>
    /// A date picker whose SelectedValue is its SelectedDate.
    /// </summary>
    public class RadDatePicker : DatePicker
    {
        public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register(
            nameof(SelectedValue), typeof(DateTime?), typeof(RadDatePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((RadDatePicker)d).SelectedDate = (DateTime?)e.NewValue));

        public DateTime? SelectedValue
        {
            get { return (DateTime?)GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }

        protected override void OnSelectedDateChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectedDateChanged(e);
            SelectedValue = SelectedDate;
        }
    }

    /// <summary>
    /// WPF's calendar; Calendar names the calendar system asked for (the project asks for
    /// "Persian"); the stand-in keeps the name and shows WPF's calendar for the Language set.
    /// SelectionMode is Telerik's: Single picks one date, Multiple toggles each clicked date in
    /// SelectedDates, Extended selects ranges with Ctrl and Shift.
    /// </summary>
    public class RadCalendar : System.Windows.Controls.Calendar
    {
        private SelectionMode selectionMode = SelectionMode.Single;

        public string Calendar { get; set; }

        public new SelectionMode SelectionMode
        {
            get
            {
                return selectionMode;
            }
            set
            {
                selectionMode = value;
                base.SelectionMode = value == SelectionMode.Single ? CalendarSelectionMode.SingleDate : CalendarSelectionMode.MultipleRange;
            }
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (selectionMode == SelectionMode.Multiple)
            {
                var source = e.OriginalSource as DependencyObject;
                while (source != null && !(source is CalendarDayButton))
                {
                    source = source is System.Windows.Media.Visual
                        ? System.Windows.Media.VisualTreeHelper.GetParent(source)
                        : LogicalTreeHelper.GetParent(source);
                }
                if (source is CalendarDayButton day && day.DataContext is DateTime date && !day.IsBlackedOut)
                {
                    if (!SelectedDates.Remove(date))
                    {
                        SelectedDates.Add(date);
                    }
                    e.Handled = true;
                    return;
                }
            }
            base.OnPreviewMouseLeftButtonDown(e);
        }
    }

    public class RadProgressBar : ProgressBar
    {
    }

    internal static class NumberText
    {
        /// <summary>
        /// Parses a number typed with Latin, Persian or Arabic-Indic digits; null for empty or
        /// unreadable text.
        /// </summary>
        internal static double? Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return null;
            }
            var latin = new string(text.Trim().Select(c => char.IsDigit(c) ? (char)('0' + (int)char.GetNumericValue(c)) : c).ToArray());
            if (double.TryParse(latin, NumberStyles.Number, CultureInfo.CurrentCulture, out double value)
                || double.TryParse(latin, NumberStyles.Number, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return null;
        }
    }
}
