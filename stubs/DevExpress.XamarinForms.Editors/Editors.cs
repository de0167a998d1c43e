// Stand-in for DevExpress.XamarinForms.Editors (the `dxe:` controls): Xamarin.Forms views that hold
// and raise what they show, with the members the app uses.
using System;
using System.Collections;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/xamarin/2014/forms/editors", "DevExpress.XamarinForms.Editors")]

namespace DevExpress.XamarinForms.Editors {
    public enum CornerMode { Round, Cut }

    public class SimpleButton : Button {
        public static readonly BindableProperty CornerModeProperty = BindableProperty.Create(nameof(CornerMode), typeof(CornerMode), typeof(SimpleButton), CornerMode.Round);
        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(ImageSource), typeof(SimpleButton), null);

        public CornerMode CornerMode { get => (CornerMode)GetValue(CornerModeProperty); set => SetValue(CornerModeProperty, value); }
        public ImageSource Icon { get => (ImageSource)GetValue(IconProperty); set => SetValue(IconProperty, value); }
    }

    public class TextEdit : Entry {
        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(nameof(LabelText), typeof(string), typeof(TextEdit), null);

        public string LabelText { get => (string)GetValue(LabelTextProperty); set => SetValue(LabelTextProperty, value); }
    }

    public class PasswordEdit : TextEdit {
        public PasswordEdit() {
            IsPassword = true;
        }
    }

    /// <summary>
    /// A drop-down list: each item shows its DisplayMember; a change of the selected item raises
    /// SelectionChanged.
    /// </summary>
    public class ComboBoxEdit : Picker {
        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(nameof(LabelText), typeof(string), typeof(ComboBoxEdit), null);
        public static readonly BindableProperty IsLabelFloatingProperty = BindableProperty.Create(nameof(IsLabelFloating), typeof(bool), typeof(ComboBoxEdit), false);
        public static readonly BindableProperty DisplayMemberProperty = BindableProperty.Create(nameof(DisplayMember), typeof(string), typeof(ComboBoxEdit), null, propertyChanged: (b, o, n) => ((ComboBoxEdit)b).ItemDisplayBinding = string.IsNullOrEmpty((string)n) ? null : new Binding((string)n));
        public static readonly BindableProperty ValueMemberProperty = BindableProperty.Create(nameof(ValueMember), typeof(string), typeof(ComboBoxEdit), null);
        public static readonly BindableProperty TextFontAttributesProperty = BindableProperty.Create(nameof(TextFontAttributes), typeof(FontAttributes), typeof(ComboBoxEdit), FontAttributes.None, propertyChanged: (b, o, n) => ((ComboBoxEdit)b).FontAttributes = (FontAttributes)n);
        public static readonly BindableProperty TextFontFamilyProperty = BindableProperty.Create(nameof(TextFontFamily), typeof(string), typeof(ComboBoxEdit), null, propertyChanged: (b, o, n) => ((ComboBoxEdit)b).FontFamily = (string)n);
        public static readonly BindableProperty DropDownItemTextColorProperty = BindableProperty.Create(nameof(DropDownItemTextColor), typeof(Color), typeof(ComboBoxEdit), Color.Default);
        public static readonly BindableProperty DropDownSelectedItemBackgroundColorProperty = BindableProperty.Create(nameof(DropDownSelectedItemBackgroundColor), typeof(Color), typeof(ComboBoxEdit), Color.Default);
        public static readonly BindableProperty DropDownSelectedItemTextColorProperty = BindableProperty.Create(nameof(DropDownSelectedItemTextColor), typeof(Color), typeof(ComboBoxEdit), Color.Default);

        public ComboBoxEdit() {
            SelectedIndexChanged += (s, e) => SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler SelectionChanged;

        public string LabelText { get => (string)GetValue(LabelTextProperty); set => SetValue(LabelTextProperty, value); }
        public bool IsLabelFloating { get => (bool)GetValue(IsLabelFloatingProperty); set => SetValue(IsLabelFloatingProperty, value); }
        public string DisplayMember { get => (string)GetValue(DisplayMemberProperty); set => SetValue(DisplayMemberProperty, value); }
        public string ValueMember { get => (string)GetValue(ValueMemberProperty); set => SetValue(ValueMemberProperty, value); }
        public FontAttributes TextFontAttributes { get => (FontAttributes)GetValue(TextFontAttributesProperty); set => SetValue(TextFontAttributesProperty, value); }
        public string TextFontFamily { get => (string)GetValue(TextFontFamilyProperty); set => SetValue(TextFontFamilyProperty, value); }
        public Color DropDownItemTextColor { get => (Color)GetValue(DropDownItemTextColorProperty); set => SetValue(DropDownItemTextColorProperty, value); }
        public Color DropDownSelectedItemBackgroundColor { get => (Color)GetValue(DropDownSelectedItemBackgroundColorProperty); set => SetValue(DropDownSelectedItemBackgroundColorProperty, value); }
        public Color DropDownSelectedItemTextColor { get => (Color)GetValue(DropDownSelectedItemTextColorProperty); set => SetValue(DropDownSelectedItemTextColorProperty, value); }
        public new IList ItemsSource { get => base.ItemsSource; set => base.ItemsSource = value; }
    }

    /// <summary>
    /// Base of the editors that show a text built from their value.
    /// </summary>
    public abstract class EditBase : View {
        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(nameof(LabelText), typeof(string), typeof(EditBase), null);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(EditBase), Color.Default);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(EditBase), Color.Default);

        public string LabelText { get => (string)GetValue(LabelTextProperty); set => SetValue(LabelTextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public abstract string DisplayText { get; }
    }

    public class DateEdit : EditBase {
        public static readonly BindableProperty DateProperty = BindableProperty.Create(nameof(Date), typeof(DateTime?), typeof(DateEdit), null, BindingMode.TwoWay);
        public static readonly BindableProperty DateFormatProperty = BindableProperty.Create(nameof(DateFormat), typeof(string), typeof(DateEdit), "d");

        public DateTime? Date { get => (DateTime?)GetValue(DateProperty); set => SetValue(DateProperty, value); }
        public string DateFormat { get => (string)GetValue(DateFormatProperty); set => SetValue(DateFormatProperty, value); }
        public override string DisplayText => Date?.ToString(string.IsNullOrEmpty(DateFormat) ? "d" : DateFormat) ?? "";
    }

    public class TimeEdit : EditBase {
        public static readonly BindableProperty TimeProperty = BindableProperty.Create(nameof(Time), typeof(DateTime?), typeof(TimeEdit), null, BindingMode.TwoWay);
        public static readonly BindableProperty DisplayTimeProperty = BindableProperty.Create(nameof(DisplayTime), typeof(DateTime?), typeof(TimeEdit), null, propertyChanged: (b, o, n) => ((TimeEdit)b).Time = (DateTime?)n);
        public static readonly BindableProperty DateFormatProperty = BindableProperty.Create(nameof(DateFormat), typeof(string), typeof(TimeEdit), "t");

        public DateTime? Time { get => (DateTime?)GetValue(TimeProperty); set => SetValue(TimeProperty, value); }
        /// <summary>
        /// A time to show; it becomes the editor's Time.
        /// </summary>
        public DateTime? DisplayTime { get => (DateTime?)GetValue(DisplayTimeProperty); set => SetValue(DisplayTimeProperty, value); }
        public string DateFormat { get => (string)GetValue(DateFormatProperty); set => SetValue(DateFormatProperty, value); }
        public override string DisplayText => Time?.ToString(string.IsNullOrEmpty(DateFormat) ? "t" : DateFormat) ?? "";
    }

    public class CheckEdit : View {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool?), typeof(CheckEdit), false, BindingMode.TwoWay);
        public static readonly BindableProperty LabelProperty = BindableProperty.Create(nameof(Label), typeof(string), typeof(CheckEdit), null);

        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
        public string Label { get => (string)GetValue(LabelProperty); set => SetValue(LabelProperty, value); }
    }

    /// <summary>
    /// A number editor; a value is rounded to MaxDecimalDigitCount digits.
    /// </summary>
    public class NumericEdit : EditBase {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(decimal?), typeof(NumericEdit), null, BindingMode.TwoWay, coerceValue: (b, v) => ((NumericEdit)b).Round((decimal?)v));
        public static readonly BindableProperty MaxDecimalDigitCountProperty = BindableProperty.Create(nameof(MaxDecimalDigitCount), typeof(int), typeof(NumericEdit), -1, propertyChanged: (b, o, n) => b.CoerceValue(ValueProperty));
        public static readonly BindableProperty LabelFontSizeProperty = BindableProperty.Create(nameof(LabelFontSize), typeof(double), typeof(NumericEdit), 0d);
        public static readonly BindableProperty SelectValueOnFocusProperty = BindableProperty.Create(nameof(SelectValueOnFocus), typeof(bool), typeof(NumericEdit), false);

        public decimal? Value { get => (decimal?)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public int MaxDecimalDigitCount { get => (int)GetValue(MaxDecimalDigitCountProperty); set => SetValue(MaxDecimalDigitCountProperty, value); }
        [TypeConverter(typeof(FontSizeConverter))]
        public double LabelFontSize { get => (double)GetValue(LabelFontSizeProperty); set => SetValue(LabelFontSizeProperty, value); }
        public bool SelectValueOnFocus { get => (bool)GetValue(SelectValueOnFocusProperty); set => SetValue(SelectValueOnFocusProperty, value); }
        public override string DisplayText => Value?.ToString() ?? "";

        decimal? Round(decimal? value) => value.HasValue && MaxDecimalDigitCount >= 0 ? Math.Round(value.Value, MaxDecimalDigitCount) : value;
    }
}
