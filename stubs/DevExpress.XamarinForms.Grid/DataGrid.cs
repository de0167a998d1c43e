// Stand-in for DevExpress.XamarinForms.Grid (the `dxg:` data grid): rows from ItemsSource, cells
// read by each column's FieldName from the row's property or public field, one selected row.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/xamarin/2014/forms/datagrid", "DevExpress.XamarinForms.DataGrid")]

namespace DevExpress.XamarinForms.DataGrid {
    public abstract class GridColumn : BindableObject {
        public static readonly BindableProperty FieldNameProperty = BindableProperty.Create(nameof(FieldName), typeof(string), typeof(GridColumn), null);
        public static readonly BindableProperty CaptionProperty = BindableProperty.Create(nameof(Caption), typeof(string), typeof(GridColumn), null);
        public static readonly BindableProperty WidthProperty = BindableProperty.Create(nameof(Width), typeof(double), typeof(GridColumn), -1d);
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(GridColumn), true);
        public static readonly BindableProperty DisplayFormatProperty = BindableProperty.Create(nameof(DisplayFormat), typeof(string), typeof(GridColumn), null);

        public string FieldName { get => (string)GetValue(FieldNameProperty); set => SetValue(FieldNameProperty, value); }
        public string Caption { get => (string)GetValue(CaptionProperty); set => SetValue(CaptionProperty, value); }
        public double Width { get => (double)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public string DisplayFormat { get => (string)GetValue(DisplayFormatProperty); set => SetValue(DisplayFormatProperty, value); }

        /// <summary>
        /// The row's value of FieldName (property or public field), written with DisplayFormat.
        /// </summary>
        public string GetDisplayText(object row) {
            if(row == null || string.IsNullOrEmpty(FieldName))
                return "";
            var type = row.GetType();
            var value = type.GetProperty(FieldName)?.GetValue(row) ?? type.GetField(FieldName)?.GetValue(row);
            if(value == null)
                return "";
            return string.IsNullOrEmpty(DisplayFormat) || !(value is IFormattable formattable) ? value.ToString() : formattable.ToString(DisplayFormat, null);
        }
    }

    public class TextColumn : GridColumn { }
    public class DateColumn : GridColumn {
        public DateColumn() {
            DisplayFormat = "d";
        }
    }
    public class CheckBoxColumn : GridColumn { }

    [ContentProperty(nameof(Columns))]
    public class DataGridView : View {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(object), typeof(DataGridView), null, propertyChanged: (b, o, n) => ((DataGridView)b).SelectedItem = null);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(DataGridView), null, BindingMode.TwoWay);
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(DataGridView), SelectionMode.Single);

        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public ObservableCollection<GridColumn> Columns { get; } = new ObservableCollection<GridColumn>();

        public int RowCount => (ItemsSource as IEnumerable)?.Cast<object>().Count() ?? 0;
        public object GetRow(int rowHandle) => (ItemsSource as IEnumerable)?.Cast<object>().ElementAtOrDefault(rowHandle);

        /// <summary>
        /// A tap on a row selects it, unless selection is off.
        /// </summary>
        public void SelectRow(int rowHandle) {
            if(SelectionMode != SelectionMode.None)
                SelectedItem = GetRow(rowHandle);
        }
    }
}
