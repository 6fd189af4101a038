// Stand-in for Xamarin.Forms' Android platform: FormsAppCompatActivity and Platform. When the main
// looper runs empty, Platform brings the screen up to date with the app: each page shown (the main
// page, modal pages, popups) and each element in it gets its renderer, the one [assembly:
// ExportRenderer] names or a plain one, handed its element; pages that come into view get their
// appearing call and pages that leave it their disappearing call. The alerts and action sheets that
// pages open are AlertDialogs in Dialog.Showing until a user answers them.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Internals;
using AContentId = Android.Resource.Id;
using AView = Android.Views.View;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        private Application application;
        private bool paused;
        private bool started;

        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        protected void LoadApplication(Application application)
        {
            this.application = application ?? throw new System.ArgumentNullException(nameof(application));
            Application.SetCurrentApplication(application);
            // As on Android, a new main page gets a new platform: the old one's modal pages go with it.
            application.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                {
                    for (var i = application.NavigationProxy.ModalStack.Count; i > 0; i--)
                        application.NavigationProxy.PopModalAsync(false);
                }
            };
            Platform.Attach(this);
        }

        /// <summary>As Forms does, the app gets its start when the activity that loaded it first
        /// starts, once its OnCreate (and the intent handling there) has run.</summary>
        protected internal override void OnStart()
        {
            base.OnStart();
            if (!started)
                application?.SendStart();
            started = application != null;
        }

        /// <summary>The page on top gets the back press first; a modal page that doesn't take it is
        /// closed; otherwise the activity finishes.</summary>
        public override void OnBackPressed()
        {
            var modals = application?.NavigationProxy.ModalStack;
            var page = modals?.LastOrDefault() ?? application?.MainPage;
            if (page != null && page.SendBackButtonPressed())
                return;
            if (modals?.Count > 0)
                application.NavigationProxy.PopModalAsync();
            else
                base.OnBackPressed();
        }

        protected internal override void OnPause()
        {
            base.OnPause();
            paused = true;
            application?.SendSleep();
        }

        protected internal override void OnResume()
        {
            base.OnResume();
            if (paused)
                application?.SendResume();
            paused = false;
        }
    }

    public static class Platform
    {
        private static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();
        private static readonly ConditionalWeakTable<ListView, Dictionary<object, Cell>> cells = new ConditionalWeakTable<ListView, Dictionary<object, Cell>>();
        private static readonly object subscriber = new object();
        private static List<Page> shown = new List<Page>();
        private static Activity activity;

        /// <summary>The page a user sees: the top popup, else the innermost current page of the top
        /// modal page or of the main page.</summary>
        public static Page CurrentPage
        {
            get
            {
                var app = Application.Current;
                return app == null ? null : PopupNavigation.Instance.PopupStack.LastOrDefault() ?? Chain(Top(app)).LastOrDefault();
            }
        }

        public static IVisualElementRenderer GetRenderer(VisualElement element)
        {
            return renderers.TryGetValue(element, out var renderer) ? renderer : null;
        }

        internal static void Attach(Activity current)
        {
            if (activity == null)
            {
                MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, (page, args) => ShowAlert(args));
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(subscriber, Page.ActionSheetSignalName, (page, args) => ShowActionSheet(args));
                Looper.MainLooper.AddIdleHandler(Update);
            }
            activity = current;
        }

        private static Page Top(Application app) => app.NavigationProxy.ModalStack.LastOrDefault() ?? app.MainPage;

        /// <summary>A page and the pages shown inside it, outermost first.</summary>
        private static List<Page> Chain(Page page)
        {
            var chain = new List<Page>();
            for (; page != null; page = page is FlyoutPage flyout ? flyout.Detail : (page as IPageContainer<Page>)?.CurrentPage)
                chain.Add(page);
            return chain;
        }

        private static void Update()
        {
            var app = Application.Current;
            if (app == null || activity == null)
                return;
            var roots = new List<Page>();
            if (app.MainPage != null)
                roots.Add(app.MainPage);
            roots.AddRange(app.NavigationProxy.ModalStack);
            roots.AddRange(PopupNavigation.Instance.PopupStack);
            var content = (ViewGroup)activity.FindViewById(AContentId.Content);
            var kept = new HashSet<AView>();
            foreach (var root in roots)
                Render(root, content, kept);
            for (var i = content.ChildCount - 1; i >= 0; i--)
            {
                if (!kept.Contains(content.GetChildAt(i)))
                    content.RemoveView(content.GetChildAt(i));
            }

            var chain = Chain(Top(app));
            var gone = shown.Where(p => !chain.Contains(p)).Reverse().ToList();
            var come = chain.Where(p => !shown.Contains(p)).ToList();
            shown = chain;
            foreach (var page in gone)
                page.SendDisappearing();
            foreach (var page in come)
                page.SendAppearing();
        }

        /// <summary>Gives the element and those inside it their renderers, under the parent's view;
        /// renderers of elements that have left are taken out of their parent's view.</summary>
        private static void Render(Element element, ViewGroup parent, HashSet<AView> kept)
        {
            if (element is VisualElement visual)
            {
                var renderer = GetRenderer(visual);
                if (renderer == null)
                {
                    renderer = CreateRenderer(visual);
                    renderers.Add(visual, renderer);
                    parent.AddView(renderer.View);
                    renderer.SetElement(visual);
                    visual.IsPlatformEnabled = true;
                }
                else if (renderer.View.Parent != parent)
                    parent.AddView(renderer.View);
                kept?.Add(renderer.View);
                if (renderer.View is ViewGroup group)
                {
                    parent = group;
                    kept = new HashSet<AView>();
                }
            }
            foreach (var child in element.LogicalChildren)
                Render(child, parent, kept);
            if (element is ListView list)
            {
                foreach (var cell in Cells(list))
                    Render(cell, parent, kept);
            }
            if (element is VisualElement)
            {
                for (var i = parent.ChildCount - 1; i >= 0; i--)
                {
                    if (parent.GetChildAt(i) is IVisualElementRenderer && !kept.Contains(parent.GetChildAt(i)))
                        parent.RemoveView(parent.GetChildAt(i));
                }
            }
        }

        /// <summary>The cells of a list's items, each made once from the item template and kept while
        /// its item is in the list.</summary>
        private static IEnumerable<Cell> Cells(ListView list)
        {
            var cache = cells.GetOrCreateValue(list);
            var items = (list.ItemsSource ?? Enumerable.Empty<object>()).Cast<object>().ToList();
            foreach (var gone in cache.Keys.Except(items).ToList())
                cache.Remove(gone);
            var templated = (TemplatedItemsList<ItemsView<Cell>, Cell>)((ITemplatedItemsView<Cell>)list).TemplatedItems;
            for (var i = 0; i < items.Count; i++)
            {
                if (items[i] != null && !cache.ContainsKey(items[i]))
                    cache[items[i]] = templated.ActivateContent(i, items[i]);
            }
            return cache.Values.ToList();
        }

        private static IVisualElementRenderer CreateRenderer(VisualElement element)
        {
            var type = Registrar.Registered.GetHandlerTypeForObject(element);
            if (type != null && typeof(IVisualElementRenderer).IsAssignableFrom(type))
            {
                return (IVisualElementRenderer)(type.GetConstructor(new[] { typeof(Context) }) != null
                    ? System.Activator.CreateInstance(type, activity)
                    : System.Activator.CreateInstance(type));
            }
            var renderer = new DefaultRenderer(activity);
            var bar = element is NavigationPage ? FormsAppCompatActivity.ToolbarResource : element is TabbedPage ? FormsAppCompatActivity.TabLayoutResource : 0;
            if (bar != 0)
                LayoutInflater.From(activity).Inflate(bar, renderer);
            return renderer;
        }

        private static void ShowAlert(AlertArguments arguments)
        {
            var dialog = new AlertDialog(activity);
            dialog.SetTitle(arguments.Title);
            dialog.SetMessage(arguments.Message);
            dialog.AddButton(arguments.Accept, () => arguments.SetResult(true));
            dialog.AddButton(arguments.Cancel, () => arguments.SetResult(false));
            dialog.Show();
        }

        private static void ShowActionSheet(ActionSheetArguments arguments)
        {
            var dialog = new AlertDialog(activity);
            dialog.SetTitle(arguments.Title);
            foreach (var button in (arguments.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { arguments.Destruction, arguments.Cancel }))
                dialog.AddButton(button, () => arguments.SetResult(button));
            dialog.Show();
        }
    }
}
