// Stand-in for Rg.Plugins.Popup: popup pages on a popup stack above the app's pages. The host
// shows the top of the stack; animations are kept as settings and not played.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Enums {
    public enum MoveAnimationOptions { Center, Left, Right, Top, Bottom }
}

namespace Rg.Plugins.Popup.Animations {
    using Rg.Plugins.Popup.Enums;

    public interface IPopupAnimation { }

    public class ScaleAnimation : IPopupAnimation {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public double ScaleIn { get; set; }
        public double ScaleOut { get; set; }
        public uint DurationIn { get; set; }
        public uint DurationOut { get; set; }
        public Easing EasingIn { get; set; }
        public Easing EasingOut { get; set; }
        public bool HasBackgroundAnimation { get; set; }
    }
}

namespace Rg.Plugins.Popup.Pages {
    public class PopupPage : ContentPage {
        public static readonly BindableProperty AnimationProperty = BindableProperty.Create(nameof(Animation), typeof(IPopupAnimation), typeof(PopupPage), null);

        public IPopupAnimation Animation { get => (IPopupAnimation)GetValue(AnimationProperty); set => SetValue(AnimationProperty, value); }
    }
}

namespace Rg.Plugins.Popup.Contracts {
    public interface IPopupNavigation {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services {
    using Rg.Plugins.Popup.Contracts;

    public class PopupNavigation : IPopupNavigation {
        readonly List<PopupPage> stack = new List<PopupPage>();

        public static IPopupNavigation Instance { get; } = new PopupNavigation();

        public IReadOnlyList<PopupPage> PopupStack => stack;

        /// <summary>
        /// A pushed popup belongs to the application, so its alerts and resources reach the app.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true) {
            page.Parent = Application.Current;
            stack.Add(page);
            page.SendAppearing();
            // animate is ignored here, and the task is already complete when it is returned. The
            // library plays the page's animation and completes the task after it.
            return Task.CompletedTask;
        }
        public Task PopAsync(bool animate = true) {
            if(stack.Count > 0)
                Remove(stack[stack.Count - 1]);
            return Task.CompletedTask;
        }
        public Task PopAllAsync(bool animate = true) {
            while(stack.Count > 0)
                Remove(stack[stack.Count - 1]);
            return Task.CompletedTask;
        }
        void Remove(PopupPage page) {
            stack.Remove(page);
            page.SendDisappearing();
            page.Parent = null;
        }
    }
}

namespace Rg.Plugins.Popup.Extensions {
    using Rg.Plugins.Popup.Services;

    public static class NavigationExtensions {
        public static Task PushPopupAsync(this INavigation sender, PopupPage page, bool animate = true) => PopupNavigation.Instance.PushAsync(page, animate);
    }
}
