// Part of the Android stand-in: the console screen. After each command it prints the page in front
// (popup, then modal, then the Shell's page) as text, with the open dialog and what the device did;
// the commands play the user's part and the device inputs (GPS position, scanned code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using DevExpress.XamarinForms.CollectionView;
using DevExpress.XamarinForms.DataGrid;
using DevExpress.XamarinForms.Editors;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Maps;
using ZXing.Net.Mobile.Forms;

namespace Xamarin.Forms.Platform.Android {
    public sealed class ConsoleHost : IDisposable {
        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        readonly UiThread ui;
        readonly List<object> dialogs = new List<object>();
        readonly List<string> notes = new List<string>();
        int notificationsShown;
        Application application;

        ConsoleHost() {
            ui = new UiThread(ex => Note("error: " + (ex.InnerException ?? ex).Message));
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => dialogs.Add(args));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, args) => dialogs.Add(args));
            Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer.Current.PlaybackEnded += OnPlaybackEnded;
        }

        public static ConsoleHost Current { get; private set; }
        public Application Application => application;

        /// <summary>
        /// Starts the launcher activity and reads commands until the input ends or says quit.
        /// </summary>
        public static int Run(global::Android.App.Activity launcher, TextReader input, TextWriter output) {
            using(var host = Start(launcher)) {
                output.Write(host.Show());
                for(string line = input.ReadLine(); line != null; line = input.ReadLine()) {
                    line = line.Trim();
                    if(line.Length == 0 || line.StartsWith("#"))
                        continue;
                    output.WriteLine("> " + line);
                    if(line == "quit")
                        break;
                    output.Write(host.Execute(line));
                }
            }
            return 0;
        }

        public static ConsoleHost Start(global::Android.App.Activity launcher) {
            Current?.Dispose();
            Current = new ConsoleHost();
            Current.ui.Run(() => launcher.PerformCreate(null));
            return Current;
        }

        public void Dispose() {
            ui.Stop();
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
            Plugin.SimpleAudioPlayer.CrossSimpleAudioPlayer.Current.PlaybackEnded -= OnPlaybackEnded;
        }

        /// <summary>
        /// As a renderer does when the application is loaded, the page in front is built at once.
        /// </summary>
        internal void Load(Application application) {
            this.application = application;
            _ = CurrentPage;
        }

        internal void Note(string text) {
            lock(notes)
                notes.Add(text);
        }

        void OnPlaybackEnded(object sender, EventArgs e) => Note("sonido reproducido");

        /// <summary>
        /// Runs one command on the UI thread and answers the screen after it.
        /// </summary>
        public string Execute(string command) {
            var parts = command.Trim().Split(new[] { ' ' }, 2);
            string verb = parts[0].ToLowerInvariant(), rest = parts.Length > 1 ? parts[1].Trim() : "";
            if(verb == "wait") {
                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(double.Parse(rest, Invariant)));
                ui.WaitIdle();
            } else
                ui.Run(() => {
                    try {
                        Do(verb, rest);
                    } catch(Exception ex) {
                        Note(ex.Message);
                    }
                });
            return Show();
        }

        void Do(string verb, string rest) {
            var args = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if(dialogs.Count > 0 && !new[] { "ok", "cancel", "answer", "show", "gps", "scan" }.Contains(verb))
                throw new InvalidOperationException("answer the dialog first (ok, cancel, answer TEXT)");
            switch(verb) {
                case "show": break;
                case "tap": Tap(rest); break;
                case "type": Type(args[0], rest.Substring(args[0].Length).Trim()); break;
                case "pick": Pick(Find(args[0]), int.Parse(args[1], Invariant)); break;
                case "go": Go(rest); break;
                case "menu": Menu(); break;
                case "back": Back(); break;
                case "map": ((Map)Find(args[0])).SendMapClicked(new Position(double.Parse(args[1], Invariant), double.Parse(args[2], Invariant))); break;
                case "gps": Xamarin.Essentials.Geolocation.CurrentLocation = new Xamarin.Essentials.Location(double.Parse(args[0], Invariant), double.Parse(args[1], Invariant)); break;
                case "scan": Scan(rest); break;
                case "ok": Answer(true, null); break;
                case "cancel": Answer(false, null); break;
                case "answer": Answer(true, rest); break;
                default: throw new InvalidOperationException("commands: tap, type, pick, go, menu, back, map, gps, scan, ok, cancel, answer, wait, show, quit");
            }
        }

        Shell Shell => application?.MainPage as Shell;

        /// <summary>
        /// The page in front: the top popup, else the top modal page, else the Shell's page. Like a
        /// page that a renderer shows, it is enabled on the platform, so its alerts are shown.
        /// </summary>
        public Page CurrentPage {
            get {
                var page = Front();
                if(page != null)
                    application.MainPage.IsPlatformEnabled = page.IsPlatformEnabled = true;
                return page;
            }
        }

        Page Front() {
            {
                var popups = PopupNavigation.Instance.PopupStack;
                if(popups.Count > 0)
                    return popups[popups.Count - 1];
                var main = application?.MainPage;
                if(main == null)
                    return null;
                var modal = main.Navigation.ModalStack;
                if(modal.Count > 0)
                    return modal[modal.Count - 1];
                if(Shell == null)
                    return main;
                var content = Shell.CurrentItem?.CurrentItem?.CurrentItem;
                if(content != null)
                    ((IShellContentController)content).GetOrCreateContent();
                return Shell.CurrentPage ?? main;
            }
        }

        void Tap(string target) {
            var element = FindOrNull(target) ?? Elements().Select(e => e.Element).FirstOrDefault(e => string.Equals(Text(e), target, StringComparison.OrdinalIgnoreCase));
            switch(element) {
                case Button button: ((IButtonController)button).SendClicked(); return;
                // The Switch and CheckBox values flip directly, so a disabled control still
                // changes here, unlike a tap on a disabled control on a device.
                case Switch toggle: toggle.IsToggled = !toggle.IsToggled; return;
                case CheckBox check: check.IsChecked = !check.IsChecked; return;
                case CheckEdit check: check.IsChecked = !(check.IsChecked ?? false); return;
                // Only the recognizers' commands run, each once. A real tap also raises each
                // TapGestureRecognizer's Tapped event and honours NumberOfTapsRequired.
                case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                    foreach(var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                        tap.Command?.Execute(tap.CommandParameter);
                    return;
            }
            var menuItem = MenuItems().FirstOrDefault(m => string.Equals(m.Text, target, StringComparison.OrdinalIgnoreCase));
            if(menuItem == null)
                throw new InvalidOperationException("nothing to tap: " + target);
            ((IMenuItemController)menuItem).Activate();
        }

        /// <summary>
        /// Typing focuses the field, changes its value and leaves it, as a user does.
        /// </summary>
        void Type(string name, string text) {
            var element = (VisualElement)Find(name);
            var controller = (IVisualElementController)element;
            controller.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            switch(element) {
                case Entry entry: entry.Text = text; break;
                case Editor editor: editor.Text = text; break;
                case NumericEdit numeric: numeric.Value = text.Length == 0 ? (decimal?)null : decimal.Parse(text, Invariant); break;
                case DateEdit date: date.Date = DateTime.Parse(text, Invariant); break;
                case TimeEdit time: time.Time = DateTime.Parse(text, Invariant); break;
                case DatePicker date: date.Date = DateTime.Parse(text, Invariant); break;
                case TimePicker time: time.Time = TimeSpan.Parse(text, Invariant); break;
                default: throw new InvalidOperationException(name + " takes no text");
            }
            // Completed is raised after every typed Entry, while on a device it comes only when
            // the user presses the return key.
            if(element is Entry completed)
                ((IEntryController)completed).SendCompleted();
            controller.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
        }

        void Pick(Element element, int index) {
            switch(element) {
                case Picker picker: picker.SelectedIndex = index; break;
                case DataGridView grid: grid.SelectRow(index); break;
                case DXCollectionView list when NativeList(list) is global::Java.Side.ListView native: native.Tap(index); break;
                // Setting SelectedItem raises ItemSelected but never ItemTapped, which a real tap
                // on a row also raises. Picking the row that is already selected therefore raises
                // nothing here.
                case ListView list: list.SelectedItem = Items(list.ItemsSource)[index]; break;
                default: throw new InvalidOperationException("nothing to pick in " + element);
            }
        }

        void Go(string route) {
            bool top = Shell.Items.SelectMany(i => i.Items).SelectMany(s => s.Items).Any(c => c.Route == route);
            Shell.GoToAsync(top ? "//" + route : route).ContinueWith(t => Note("error: " + t.Exception.InnerException.Message), TaskContinuationOptions.OnlyOnFaulted);
        }

        void Menu() {
            var text = new StringBuilder("menu:");
            foreach(var item in Shell.Items.Where(i => Shell.GetFlyoutItemIsVisible(i) && !(i is TabBar) && MenuItemOf(i) == null))
                text.Append($"\n  {item.Title} (go {item.Items.FirstOrDefault()?.Items.FirstOrDefault()?.Route})");
            foreach(var menuItem in MenuItems())
                text.Append($"\n  {menuItem.Text} (tap {menuItem.Text})");
            Note(text.ToString());
        }

        IEnumerable<MenuItem> MenuItems() => Shell?.Items.Select(MenuItemOf).Where(m => m != null) ?? Enumerable.Empty<MenuItem>();
        static MenuItem MenuItemOf(ShellItem item) => item.GetType().GetProperty("MenuItem")?.GetValue(item) as MenuItem;

        /// <summary>
        /// The Android back button first goes through the page's OnBackButtonPressed, which can
        /// cancel it. Here the popup, modal or Shell stack is popped directly, and with nothing to
        /// pop the command does nothing instead of leaving the app.
        /// </summary>
        void Back() {
            if(PopupNavigation.Instance.PopupStack.Count > 0)
                _ = PopupNavigation.Instance.PopAsync();
            else if(application.MainPage.Navigation.ModalStack.Count > 0)
                _ = application.MainPage.Navigation.PopModalAsync();
            else if(Shell?.Navigation.NavigationStack.Count > 1)
                _ = Shell.Navigation.PopAsync();
        }

        /// <summary>
        /// A code held in front of the camera reaches every scanner view of the page in front that
        /// is scanning.
        /// </summary>
        void Scan(string code) {
            // The result carries only the text and CODE_128 as its format, with no raw bytes or
            // result points, whatever code a real camera would have read.
            var result = new ZXing.Result(code, null, null, ZXing.BarcodeFormat.CODE_128);
            var scanners = Elements().Select(e => e.Element).OfType<ZXingScannerView>().ToList();
            if(!scanners.Any(s => s.RaiseScanResult(result)))
                Note("no camera is scanning");
        }

        void Answer(bool accept, string text) {
            if(dialogs.Count == 0)
                throw new InvalidOperationException("no dialog is open");
            var dialog = dialogs[dialogs.Count - 1];
            dialogs.RemoveAt(dialogs.Count - 1);
            if(dialog is AlertArguments alert)
                alert.SetResult(accept);
            else
                ((PromptArguments)dialog).SetResult(accept ? text ?? ((PromptArguments)dialog).InitialValue ?? "" : null);
        }

        Element Find(string name) => FindOrNull(name) ?? throw new InvalidOperationException("no element named " + name);
        /// <summary>
        /// An element by its x:Name, else an entry by its placeholder.
        /// </summary>
        Element FindOrNull(string name) => Elements().FirstOrDefault(e => e.Name == name).Element ?? Elements().Select(e => e.Element).OfType<Entry>().FirstOrDefault(e => e.Placeholder == name);

        /// <summary>
        /// The visible elements of the page in front in their order, with their x:Name.
        /// </summary>
        IEnumerable<(Element Element, string Name, int Depth)> Elements() {
            var page = CurrentPage;
            if(page == null)
                yield break;
            var names = new Dictionary<Element, string>();
            var stack = new Stack<(Element, int)>();
            stack.Push((page, 0));
            while(stack.Count > 0) {
                var (element, depth) = stack.Pop();
                if(element is VisualElement visual && !visual.IsVisible)
                    continue;
                foreach(var field in element.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if(typeof(Element).IsAssignableFrom(field.FieldType) && field.GetValue(element) is Element named && !names.ContainsKey(named))
                        names[named] = field.Name;
                names.TryGetValue(element, out var name);
                if(element is VisualElement shown && Platform.GetRenderer(shown) == null && Platform.RendererTypeFor(shown.GetType()) != null)
                    Show(shown);
                yield return (element, name, depth);
                if(element is ListView || element is DXCollectionView || element is DataGridView || element is Picker)
                    continue;
                foreach(var child in element.LogicalChildren.Reverse())
                    stack.Push((child, depth + 1));
            }
        }

        /// <summary>
        /// An element with an exported renderer is shown through it: the renderer is made, attached
        /// to the window and laid out over the screen.
        /// </summary>
        void Show(VisualElement element) {
            var renderer = Platform.CreateRendererWithContext(element, global::Android.App.Application.Context);
            Platform.SetRenderer(element, renderer);
            renderer.View.DispatchAttachedToWindow();
            var screen = Device.Info.PixelScreenSize;
            int exactly = (int)global::Android.Views.MeasureSpecMode.Exactly;
            renderer.View.Measure((int)screen.Width | exactly, (int)screen.Height | exactly);
            renderer.View.Layout(0, 0, (int)screen.Width, (int)screen.Height);
        }

        /// <summary>
        /// The native list behind a collection view's renderer.
        /// </summary>
        static global::Java.Side.ListView NativeList(DXCollectionView list) =>
            Platform.GetRenderer(list)?.View is global::Android.Views.ViewGroup group && group.ChildCount > 0 ? global::Android.Runtime.JavaVM.Resolve(group.GetChildAt(0).Handle) as global::Java.Side.ListView : null;

        /// <summary>
        /// The screen: page title, its elements, then the open dialog and what happened meanwhile.
        /// </summary>
        public string Show() {
            var screen = new StringBuilder();
            ui.Run(() => Draw(screen));
            return screen.ToString();
        }

        void Draw(StringBuilder screen) {
            var page = CurrentPage;
            string layer = PopupNavigation.Instance.PopupStack.Count > 0 ? " (popup)" : application?.MainPage?.Navigation.ModalStack.Count > 0 ? " (modal)" : "";
            string title = string.IsNullOrEmpty(page?.Title) && layer.Length == 0 ? Shell?.CurrentItem?.Title : page?.Title;
            screen.AppendLine($"==== {title}{layer} ====");
            foreach(var (element, name, depth) in Elements().Skip(1)) {
                var line = Describe(element);
                if(line != null)
                    screen.AppendLine(new string(' ', Math.Min(depth, 6)) + (name != null ? name + ": " : "") + line);
            }
            var notifications = global::Android.App.NotificationManager.FromContext(null).ActiveNotifications;
            foreach(var notification in notifications.Skip(notificationsShown))
                screen.AppendLine($"[notificación] {notification.Title}: {notification.Text}");
            notificationsShown = notifications.Count;
            lock(notes) {
                foreach(var note in notes)
                    screen.AppendLine("[" + note + "]");
                notes.Clear();
            }
            if(dialogs.Count > 0) {
                switch(dialogs[dialogs.Count - 1]) {
                    case AlertArguments alert:
                        screen.AppendLine($"!! {alert.Title}: {alert.Message}  [ok: {alert.Accept ?? alert.Cancel}]" + (alert.Accept != null && alert.Cancel != null ? $" [cancel: {alert.Cancel}]" : ""));
                        break;
                    case PromptArguments prompt:
                        screen.AppendLine($"?? {prompt.Title}: {prompt.Message} ({prompt.Placeholder})  [answer TEXT: {prompt.Accept}] [cancel: {prompt.Cancel}]");
                        break;
                }
            }
        }

        static string Text(Element element) => element switch {
            Label label => label.Text ?? label.FormattedText?.ToString(),
            Button button => button.Text,
            _ => null
        };

        string Describe(Element element) {
            switch(element) {
                case Label label: return Text(label) ?? "";
                case Button button: return $"[{button.Text}]" + (button.IsEnabled ? "" : " (disabled)");
                case Entry entry: return $"\"{(entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? new string('*', entry.Text.Length) : entry.Text)}\"" + (string.IsNullOrEmpty(entry.Text) ? $" ({(entry as TextEdit)?.LabelText ?? entry.Placeholder})" : "");
                case Editor editor: return $"\"{editor.Text}\"";
                case Switch toggle: return toggle.IsToggled ? "(on)" : "(off)";
                case CheckBox check: return check.IsChecked ? "[x]" : "[ ]";
                case CheckEdit check: return (check.IsChecked == true ? "[x] " : "[ ] ") + check.Label;
                case Picker picker: return ((picker as ComboBoxEdit)?.LabelText ?? picker.Title) + ":" + Rows(picker.Items.Cast<object>(), picker.SelectedIndex, item => item.ToString());
                case DatePicker date: return date.Date.ToString("d", Invariant);
                case TimePicker time: return time.Time.ToString(@"hh\:mm", Invariant);
                case EditBase edit: return $"{edit.LabelText} {edit.DisplayText}".Trim();
                case DataGridView grid: {
                    var columns = grid.Columns.Where(c => c.IsVisible).ToList();
                    var rows = Items(grid.ItemsSource);
                    return string.Join(" | ", columns.Select(c => c.Caption)) + Rows(rows, rows.IndexOf(grid.SelectedItem), row => string.Join(" | ", columns.Select(c => c.GetDisplayText(row))));
                }
                case DXCollectionView list when NativeList(list) is global::Java.Side.ListView native:
                    return "list:" + Rows(native.ItemViews.Cast<object>(), list.SelectedIndexes.Count > 0 ? list.SelectedIndexes[list.SelectedIndexes.Count - 1] : -1, view => Texts(ItemElement((global::Android.Views.ViewGroup)view)));
                case ListView list: return "list:" + Rows(Items(list.ItemsSource), Items(list.ItemsSource).IndexOf(list.SelectedItem), item => TemplateText(list.ItemTemplate, item, list));
                case Map map: {
                    var region = map.VisibleRegion;
                    return "map" + (region != null ? $" at {region.Center}" : "") + string.Concat(map.Pins.Select(p => $"; pin {p.Label} at {p.Position}"));
                }
                case ZXingScannerView scanner: return "camera " + (scanner.IsScanning ? "scanning" : "stopped") + (scanner.IsTorchOn ? ", torch on" : "");
                case ZXingDefaultOverlay overlay: return overlay.BottomText;
                default: return null;
            }
        }

        static List<object> Items(object source) => (source as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();

        static string Rows(IEnumerable<object> items, int selected, Func<object, string> text) =>
            string.Concat(items.Select((item, i) => $"\n      {(i == selected ? "*" : " ")}{i}. {text(item)}"));

        /// <summary>
        /// An item shown through its template: the texts of the labels it makes.
        /// </summary>
        static string TemplateText(DataTemplate template, object item, BindableObject container) {
            if(template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, container);
            if(template == null)
                return item?.ToString();
            var content = template.CreateContent();
            var view = content is ViewCell cell ? cell.View : content as Element;
            if(view == null)
                return item?.ToString();
            view.BindingContext = item;
            return Texts(view);
        }

        /// <summary>
        /// The element shown by an item view of a native list: the one of the renderer it holds.
        /// </summary>
        static Element ItemElement(global::Android.Views.ViewGroup container) => ((IVisualElementRenderer)container.GetChildAt(0)).Element;

        /// <summary>
        /// The texts of the visible labels of an element, in order.
        /// </summary>
        static string Texts(Element view) {
            var texts = new List<string>();
            void Collect(Element e) {
                if(e is VisualElement visual && !visual.IsVisible)
                    return;
                if(e is Label label && !string.IsNullOrEmpty(Text(label)))
                    texts.Add(Text(label));
                foreach(var child in e.LogicalChildren)
                    Collect(child);
            }
            Collect(view);
            return string.Join(" | ", texts);
        }
    }
}
