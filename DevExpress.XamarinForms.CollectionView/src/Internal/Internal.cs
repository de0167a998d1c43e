/*
 * Appearance objects for items, plus a helper that turns the selected style into visual states.
 * ItemStyle and its subclasses are Elements, so DXCollectionView can give them a Parent and
 * dynamic resources. Each carries colours, a border, padding and a TextStyle. ElementViewInfo
 * holds the style that an item view binds to. FontSizeDefaultValueExtension supplies the
 * platform's default label size to XAML.
 */
using Xamarin.Forms;

namespace DevExpress.XamarinForms.CollectionView.Internal {
    /// <summary>
    /// Font of the item texts.
    /// </summary>
    public class TextStyle : BindableObject {
        /// <summary>
        /// Color.Default, a null font family and size 0 are the unset values, and nothing here
        /// replaces them with real defaults.
        /// </summary>
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(TextStyle), Color.Default);
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(TextStyle), null);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(TextStyle), 0d);

        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public string FontFamily { get => (string)GetValue(FontFamilyProperty); set => SetValue(FontFamilyProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
    }

    /// <summary>
    /// Appearance of an item; it belongs to its DXCollectionView, whose theme styles it.
    /// </summary>
    public class ItemStyle : Element {
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(ItemStyle), Color.Default);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(ItemStyle), Color.Default);
        public static readonly BindableProperty BorderThicknessProperty = BindableProperty.Create(nameof(BorderThickness), typeof(double), typeof(ItemStyle), 0d);
        public static readonly BindableProperty ContentPaddingProperty = BindableProperty.Create(nameof(ContentPadding), typeof(Thickness), typeof(ItemStyle), default(Thickness));
        /// <summary>
        /// Defaults to null, so readers must handle a style with no text settings.
        /// </summary>
        public static readonly BindableProperty TextStyleProperty = BindableProperty.Create(nameof(TextStyle), typeof(TextStyle), typeof(ItemStyle), null);

        public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public double BorderThickness { get => (double)GetValue(BorderThicknessProperty); set => SetValue(BorderThicknessProperty, value); }
        public Thickness ContentPadding { get => (Thickness)GetValue(ContentPaddingProperty); set => SetValue(ContentPaddingProperty, value); }
        public TextStyle TextStyle { get => (TextStyle)GetValue(TextStyleProperty); set => SetValue(TextStyleProperty, value); }
    }

    /// <summary>
    /// A separate type so that a theme can key its own implicit style on this type's full name.
    /// </summary>
    public class SelectedItemStyle : ItemStyle { }

    public class GroupItemStyle : ItemStyle {
        /// <summary>
        /// Adds only the caption margin to the shared item appearance.
        /// </summary>
        public static readonly BindableProperty CaptionMarginProperty = BindableProperty.Create(nameof(CaptionMargin), typeof(Thickness), typeof(GroupItemStyle), default(Thickness));

        public Thickness CaptionMargin { get => (Thickness)GetValue(CaptionMarginProperty); set => SetValue(CaptionMarginProperty, value); }
    }

    /// <summary>
    /// An item info that shows itself with the style of its item.
    /// </summary>
    public class ElementViewInfo : BindableObject {
        public static readonly BindableProperty AppearanceProperty = BindableProperty.Create(nameof(Appearance), typeof(ItemStyle), typeof(ElementViewInfo), null);

        /// <summary>
        /// The private setter means only UpdateAppearance changes it, and bindings on Appearance
        /// see each change.
        /// </summary>
        public ItemStyle Appearance { get => (ItemStyle)GetValue(AppearanceProperty); private set => SetValue(AppearanceProperty, value); }

        public void UpdateAppearance(ItemStyle style) {
            Appearance = style;
        }
    }

    public static class VisualStatesHelper {
        /// <summary>
        /// Gives an item view the Normal and Selected states; Selected paints the selected item
        /// style's background.
        /// </summary>
        public static void UpdateState(VisualElement element, SelectedItemStyle style) {
            var selected = new VisualState { Name = "Selected" };
            // The colour is copied now, so a later change of style.BackgroundColor reaches the
            // view only through another call.
            selected.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = style.BackgroundColor });
            var group = new VisualStateGroup { Name = "CommonStates" };
            // Normal has no setters, so returning to it gives the view back its own background.
            group.States.Add(new VisualState { Name = "Normal" });
            group.States.Add(selected);
            // Replaces any state groups the view already had, so repeated calls don't stack.
            VisualStateManager.SetVisualStateGroups(element, new VisualStateGroupList { group });
        }
    }
}

namespace DevExpress.XamarinForms.CollectionView.Themes {
    /// <summary>
    /// The platform's default font size of a label.
    /// </summary>
    public class FontSizeDefaultValueExtension : Xamarin.Forms.Xaml.IMarkupExtension<double> {
        /// <summary>
        /// Evaluated each time the markup is read, and the size depends on the platform the app
        /// runs on.
        /// </summary>
        public double ProvideValue(System.IServiceProvider serviceProvider) => Device.GetNamedSize(NamedSize.Default, typeof(Label));
        /// <summary>
        /// The non-generic interface forwards to the typed method, so XAML gets the same double.
        /// </summary>
        object Xamarin.Forms.Xaml.IMarkupExtension.ProvideValue(System.IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
