/*
 * Checks that every page navigation can reach can be built with its view model. It pairs view
 * models with pages by reflection over the app assembly. It builds each page on the app's thread
 * and sets its BindingContext from the container. Failures are collected as text, so one run lists
 * every broken page.
 */
using System;
using System.Linq;
using Alteza.Mobile.Cross;
using Xamarin.Forms;
using Xunit;

namespace Alteza.Mobile.Tests.Cross
{
    /// <summary>
    /// Shares the collection's single AppHost, so these tests don't run in parallel with the others
    /// using it.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class PagesTests
    {
        readonly AppHost host;

        public PagesTests(AppHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// Every page NavigationService maps a view model to ("ViewModels.XViewModel" →
        /// "Views.XView"), created as it creates it: the page loads its XAML, then gets its view
        /// model from the container.
        /// </summary>
        [Fact]
        public void EveryPageNavigationCanReachLoadsWithItsViewModel()
        {
            host.SignIn("demo", "Demo2024");
            var assembly = typeof(App).Assembly;
            var pairs = assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && t.Name.EndsWith("ViewModel") && t.Namespace != null && t.Namespace.Contains(".ViewModels"))
                .Select(vm => (vm, page: assembly.GetType(vm.FullName.Replace("Model", string.Empty))))
                .Where(p => p.page != null && typeof(Page).IsAssignableFrom(p.page))
                .ToList();
            // A lower bound makes a naming change that breaks most pairs fail, instead of passing
            // on a short or empty list.
            Assert.True(pairs.Count >= 33, $"{pairs.Count} pages");

            var failures = host.Run(() => pairs.Select(p =>
            {
                try
                {
                    var page = (Page)Activator.CreateInstance(p.page);
                    page.BindingContext = Startup.Resolve(p.vm);
                    // null marks success, so only failures stay after the Where below.
                    return page.BindingContext == null ? p.page.Name + ": no view model" : null;
                }
                catch (Exception ex)
                {
                    // Activator wraps constructor exceptions in TargetInvocationException, so the
                    // inner message is the useful one.
                    return p.page.Name + ": " + (ex.InnerException ?? ex).Message;
                }
            }).Where(f => f != null).ToList());

            Assert.Empty(failures);
        }
    }
}
