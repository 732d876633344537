// Stand-in for Syncfusion SfNumericTextBox (Syncfusion.SfNumericTextBox.XForms): an Entry whose Text and
// numeric Value are kept in sync. Typing updates Value (a double, parsed with the invariant culture; text
// that is not a number is refused, decimals beyond MaximumNumberDecimalDigits are cut); a Value set by
// code or binding, a format change, Completed or losing focus write the formatted Value to Text.
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Syncfusion.SfNumericTextBox.XForms
{
    public class SfNumericTextBox : Entry
    {
        static BindableProperty Create<T>(string name, T defaultValue, BindableProperty.BindingPropertyChangedDelegate changed = null) =>
            BindableProperty.Create(name, typeof(T), typeof(SfNumericTextBox), defaultValue, propertyChanged: changed);

        static void Reformat(BindableObject b, object o, object n) => ((SfNumericTextBox)b).ShowValue();

        /// <summary>The number shown. Binds two-way by default.</summary>
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(object), typeof(SfNumericTextBox), 0d,
            BindingMode.TwoWay, propertyChanged: (b, o, n) => ((SfNumericTextBox)b).OnValueChanged());
        public static readonly BindableProperty WatermarkProperty = Create<string>(nameof(Watermark), null, (b, o, n) => ((Entry)b).Placeholder = (string)n);
        public static readonly BindableProperty TextAlignmentProperty = Create(nameof(TextAlignment), TextAlignment.Start, (b, o, n) => ((Entry)b).HorizontalTextAlignment = (TextAlignment)n);
        public static readonly BindableProperty FormatStringProperty = Create<string>(nameof(FormatString), null, Reformat);
        public static readonly BindableProperty MaximumNumberDecimalDigitsProperty = Create(nameof(MaximumNumberDecimalDigits), 2, Reformat);
        public static readonly BindableProperty EnableGroupSeparatorProperty = Create(nameof(EnableGroupSeparator), false, Reformat);
        public static readonly BindableProperty SelectAllOnFocusProperty = Create(nameof(SelectAllOnFocus), false);

        bool syncing;
        string pendingText;

        public SfNumericTextBox()
        {
            Syncfusion.Licensing.SyncfusionLicenseProvider.CheckLicense();
            Keyboard = Keyboard.Numeric;
            TextChanged += (s, e) => OnTextEdited(e.OldTextValue, e.NewTextValue);
            Completed += (s, e) => ShowValue();
            Unfocused += (s, e) => ShowValue();
            Focused += (s, e) => { if (SelectAllOnFocus) { CursorPosition = 0; SelectionLength = Text?.Length ?? 0; } };
            ShowValue();
        }

        public object Value { get => GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public string Watermark { get => (string)GetValue(WatermarkProperty); set => SetValue(WatermarkProperty, value); }
        public TextAlignment TextAlignment { get => (TextAlignment)GetValue(TextAlignmentProperty); set => SetValue(TextAlignmentProperty, value); }
        public string FormatString { get => (string)GetValue(FormatStringProperty); set => SetValue(FormatStringProperty, value); }
        public int MaximumNumberDecimalDigits { get => (int)GetValue(MaximumNumberDecimalDigitsProperty); set => SetValue(MaximumNumberDecimalDigitsProperty, value); }
        public bool EnableGroupSeparator { get => (bool)GetValue(EnableGroupSeparatorProperty); set => SetValue(EnableGroupSeparatorProperty, value); }
        public bool SelectAllOnFocus { get => (bool)GetValue(SelectAllOnFocusProperty); set => SetValue(SelectAllOnFocusProperty, value); }

        /// <summary>
        /// Parsing and formatting here always use the invariant culture, whereas the Syncfusion
        /// control takes its decimal and group separators and currency symbol from its Culture
        /// property.
        /// </summary>
        static CultureInfo NumberCulture => CultureInfo.InvariantCulture;

        /// <summary>The text Value is shown as: FormatString (a bare n/c/p/f/N... gets MaximumNumberDecimalDigits decimals), group separators only with EnableGroupSeparator.</summary>
        public string FormatValue(object value)
        {
            if (value == null) return string.Empty;
            double number;
            try { number = Convert.ToDouble(value, CultureInfo.InvariantCulture); }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { return value.ToString(); }
            var format = (NumberFormatInfo)NumberCulture.NumberFormat.Clone();
            if (!EnableGroupSeparator) format.NumberGroupSeparator = format.CurrencyGroupSeparator = format.PercentGroupSeparator = string.Empty;
            int decimals = Math.Max(0, MaximumNumberDecimalDigits);
            var pattern = FormatString;
            if (string.IsNullOrEmpty(pattern)) pattern = decimals == 0 ? "0" : "0." + new string('#', decimals);
            else if (pattern.Length == 1 && "nNcCpPfF".IndexOf(pattern[0]) >= 0) pattern += decimals.ToString(CultureInfo.InvariantCulture);
            return number.ToString(pattern, format);
        }

        void OnTextEdited(string oldText, string newText)
        {
            if (syncing) return;
            if (pendingText != null && newText == pendingText) { pendingText = null; return; }
            var text = (newText ?? string.Empty).Trim();
            if (text.Length == 0) { SetValueFromText(0d); return; }
            if (text == "-" || text == "+" || text == NumberCulture.NumberFormat.NumberDecimalSeparator || text == "-" + NumberCulture.NumberFormat.NumberDecimalSeparator) return;
            if (!TryParse(text, out var value)) { SetText(oldText); return; }
            var cut = CutDecimals(newText);
            if (cut != newText) { SetText(cut); TryParse(cut, out value); }
            SetValueFromText(value);
        }

        /// <summary>Text with at most MaximumNumberDecimalDigits digits after the decimal separator.</summary>
        string CutDecimals(string text)
        {
            var separator = NumberCulture.NumberFormat.NumberDecimalSeparator;
            int at = text.IndexOf(separator, StringComparison.Ordinal), max = MaximumNumberDecimalDigits;
            if (at < 0 || max < 0) return text;
            int start = at + separator.Length, end = start;
            while (end < text.Length && char.IsDigit(text[end])) end++;
            return end - start <= max ? text : text.Substring(0, start + max) + text.Substring(end);
        }

        bool TryParse(string text, out object value)
        {
            value = null;
            if (!double.TryParse(text, NumberStyles.Currency, NumberCulture, out var d)) return false;
            value = d;
            return true;
        }


        void SetValueFromText(object value)
        {
            syncing = true;
            try { Value = value; }
            finally { syncing = false; }
        }

        // Text set from inside a Text change is applied by Xamarin.Forms after that change ends, so
        // such a change is recognised by its text (pendingText) rather than by the syncing flag.
        void SetText(string text)
        {
            syncing = true;
            pendingText = text;
            try { Text = text; }
            finally { syncing = false; }
            if (Text == text) pendingText = null;
        }

        void ShowValue() => SetText(FormatValue(Value));

        void OnValueChanged()
        {
            if (!syncing) ShowValue();
        }
    }
}
