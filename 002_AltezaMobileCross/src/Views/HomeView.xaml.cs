using Microsoft.AppCenter.Crashes;
using Plugin.Badge.Abstractions;
using Alteza.Mobile.Cross.Providers.Dialog;
using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using Alteza.Mobile.Cross.ViewModels.Local;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeView : Xamarin.Forms.TabbedPage, ITabbedController
    {
        private readonly IDialogService dialogService;
        private readonly ITranslateService translateService;

        internal List<TabPageHelper> Pages { get; private set; }

        public HomeView()
        {
            InitializeComponent();
            On<Android>().SetToolbarPlacement(ToolbarPlacement.Bottom);
            On<Android>().DisableSmoothScroll();
            dialogService = Startup.Resolve<IDialogService>();
            translateService = Startup.Resolve<ITranslateService>();
        }

        public async System.Threading.Tasks.Task ValidatePermissions()
        {
            try
            {
                foreach (var item in Pages)
                {
                    item.HasPermissions = HasPagePermission(item.Page);

                    if (item.HasPermissions)
                    {
                        // Tabs are restored at their first recorded index, and Pages is walked in
                        // that same order, so earlier tabs go back in before later ones.
                        if (!Children.Contains(item.Page))
                            Children.Insert(item.Index, item.Page);
                    }
                    else if (Children.Contains(item.Page))
                    {
                        Children.Remove(item.Page);
                    }
                }

                if (SharedData.User.Security.IsChangeRoles)
                {
                    dialogService.ShowDialog(translateService.Get("strDialogRolesMsg"), translateService.Get("strDialogRolesTitle"), translateService.Get("strDialogRolesConfirm"));
                    // The flag is cleared before saving so the roles notice shows once, even if
                    // the user leaves and returns before the save finishes.
                    SharedData.User.Security.IsChangeRoles = false;
                    await SharedData.SaveProperties();
                }
            }
            catch (System.Exception ex)
            {
                // Errors are reported and swallowed because OnAppearing is async void; an
                // exception escaping it would crash the app.
                Crashes.TrackError(ex);
            }
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Runs each time the page appears, so tabs and the roles notice reflect the latest
            // stored roles.
            await ValidatePermissions();
        }

        protected override void OnChildAdded(Element child)
        {
            base.OnChildAdded(child);

            if (child is Page page)
            {
                if (Pages == null)
                    Pages = new List<TabPageHelper>();

                // Re-inserting a permitted tab raises OnChildAdded again, so this check keeps one
                // entry per page and keeps the index recorded when the page was first added.
                if (!Pages.Any(x => x.Page == page))
                {
                    Pages.Add(new TabPageHelper
                    {
                        Index = Children.IndexOf(page),
                        Page = page,
                        HasPermissions = true
                    });
                }
            }
        }

        private static bool HasPagePermission(Page item)
        {
            // A page whose BindingContext is not IHomeContent counts as having no permission, so
            // its tab is removed.
            return item.BindingContext is IHomeContent iContent
                ? iContent.HasPermissionView()
                : false;
        }

        private async void TabPage_CurrentPageChanged(object sender, System.EventArgs e)
        {
            // Pages without a BindingContext are skipped, since there is nothing to load for them.
            if (BindingContext is HomeViewModel viewModel && tabPage.CurrentPage.BindingContext != null)
                await viewModel.LoadView(tabPage.CurrentPage.BindingContext);
        }
    }
}
