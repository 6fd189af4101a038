/*
 * Runs against the one running app shared by the collection. Texts come through ITranslateService
 * and the translate extension and converter. A signed-in user saved through SharedData outlives a
 * new activity start until ClearAllProperties removes it. Navigating to a view model shows its
 * page. The tests change that one app's state, so each begins with StartSignedOut, and the
 * stored-user test clears what it saved.
 */
using System.Linq;
using Alteza.Mobile.Cross;
using Alteza.Mobile.Cross.Helpers;
using Alteza.Mobile.Cross.Providers.Navigation;
using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Cross.ViewModels.SafetyRoute;
using Alteza.Mobile.Cross.Views.SafetyRoute;
using Alteza.Mobile.Droid;
using Alteza.Mobile.Model.Login;
using Android.App;
using Xunit;

namespace Alteza.Mobile.Tests.Cross
{
    /// <summary>
    /// What the screens rest on in the running app: its container, resources, stored properties
    /// and navigation.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class AppTests
    {
        readonly AppHost host;

        public AppTests(AppHost host)
        {
            this.host = host;
        }

        [Fact]
        public void TextsComeFromTheAppResourcesAndAMissingKeyShowsItself()
        {
            var translate = Startup.Resolve<ITranslateService>();

            Assert.Equal("Accept", translate.Get("strAccept"));
            Assert.Equal("Accept", new TranslateExtension { Text = "strAccept" }.ProvideValue(null));
            // An unknown key comes back unchanged, so a missing text shows on screen as its own
            // key.
            Assert.Equal("strNoSuchText", new TranslateExtension { Text = "strNoSuchText" }.ProvideValue(null));
            // The converter takes its key from the parameter rather than the bound value true, and
            // gives the same text as the service.
            Assert.Equal(translate.Get("strPayButton"), new TranslateConverter().Convert(true, typeof(string), "strPayButton", null));
        }

        [Fact]
        public void SignedInUserIsStoredAcrossAStartUntilCleared()
        {
            host.StartSignedOut();
            host.Run(async () =>
            {
                SharedData.User = new UserModel { CountryId = 57, Security = new SecurityModel { UserName = "probe" } };
                await SharedData.SaveProperties();
            });

            // The app starts again; its new Application reads the stored properties.
            Instrumentation.CallActivityOnCreate(Instrumentation.NewActivity<MainActivity>(), null);
            // Waits for the new activity's start work, which reads the stored properties, to
            // finish before anything is read back.
            host.WaitForIdle();
            Assert.Equal("probe", host.Run(() =>
            {
                // Assigning null doesn't erase the stored user: the assert expects the read right
                // after it to give "probe" again.
                SharedData.User = null;
                return SharedData.User?.Security.UserName;
            }));

            host.Run(SharedData.ClearAllProperties);
            Assert.Null(host.Run(() => SharedData.User));
            // Starts signed out again after the extra activity start above, so the next test finds
            // the usual login state.
            host.StartSignedOut();
        }

        [Fact]
        public void NavigationOpensThePageNamedAfterTheViewModel()
        {
            host.StartSignedOut();

            host.Run(() => Startup.Resolve<INavigationService>().NavigateTo<SafetyRouteNoRoutesViewModel>());

            var page = Assert.IsType<SafetyRouteNoRoutesView>(host.CurrentPage);
            Assert.IsType<SafetyRouteNoRoutesViewModel>(host.Run(() => page.BindingContext));
            // CanGoBack shows the page was pushed above the page that was showing.
            Assert.True(host.Run(() => Startup.Resolve<INavigationService>().CanGoBack));
        }
    }
}
