/*
 * Exercises the payments screens of the running app through the shared AppHost and changes invoice
 * state on the test server. Paid posts to the server's test hook, while Unpaid writes the
 * in-memory Store directly under its lock. Tests that mark invoices paid undo it in finally, so
 * the next test sees both invoices unpaid again. UI actions run on the UI thread through host.Run.
 * The app shows a progress dialog while it loads, so waits check Progress as well as the current
 * page. Rows are found through the Android renderers, links opened through Browser.Opened, and
 * checkout pages fetched by their URL.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using Alteza.Mobile.Cross.Controls;
using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Cross.Views;
using Alteza.Mobile.Model.Contact;
using Alteza.Mobile.Model.Invoice;
using Alteza.Mobile.Model.PaymentMethods;
using Alteza.Mobile.Server;
using Android.App;
using ViewGroup = Android.Views.ViewGroup;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using Platform = Xamarin.Forms.Platform.Android.Platform;

namespace Alteza.Mobile.Tests.Jobs
{
    /// <summary>
    /// The Payments tab of the demo account (customer 1001: invoices 50001, expired, and 50002 unpaid),
    /// its invoice list and detail, the PlaceToPay checkout page and the links beside them.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class PaymentTests
    {
        /// <summary>
        /// Shared by the whole collection, so sign-ins and server data persist between tests.
        /// </summary>
        readonly AppHost host;

        public PaymentTests(AppHost host)
        {
            this.host = host;
        }

        [Fact]
        public void PaymentsTabSummarizesTheAccountAndPaysAllItsInvoices()
        {
            OpenPayments();

            // The two invoices together: 1,250,000 each gives 2,500,000.
            Assert.NotNull(host.Find<Label>(Money(2500000)));
            // The message for a disabled pay button stays hidden while there is something to pay.
            Assert.False(host.Run(() => host.Find<Label>(T("strDisableButtonMessage")).IsVisible));
            // 50001 is past due; the suspension comes five days from now.
            Assert.True(host.Run(() => host.Find<Label>(string.Format(T("strNoticeSuspendedForDays"), 5)).IsVisible));
            PayAll();

            // The checkout session lists both invoices' numbers.
            var session = Session(host.Find<WebView>());
            Assert.Contains("50001", session);
            Assert.Contains("50002", session);
        }

        [Fact]
        public void LeavingThePaymentPageReloadsTheInvoices()
        {
            OpenPayments();
            PayAll();
            try
            {
                // Invoice 50002 is marked paid while the checkout page is open; going back must
                // reload the list down to one invoice.
                Paid(50002);
                Instrumentation.SendBack(host.Activity);
                host.WaitUntil(() => host.CurrentPage is InvoiceResumeView && host.Find<Label>(T("strInvoice") + " (1)") != null);

                // Only 50001 is left: 1,250,000.
                Assert.NotNull(host.Find<Label>(Money(1250000)));
            }
            finally
            {
                Unpaid(50002);
            }
        }

        [Fact]
        public void InvoiceListAddsUpTheCheckedInvoicesAndPaysThem()
        {
            var list = OpenInvoices();
            var pay = host.Find<Button>(T("strPayButton"));
            // Nothing is checked yet, so the pay button is disabled.
            Assert.False(host.Run(() => pay.IsEnabled));

            // Checking 50001 enables paying and totals 1,250,000; adding 50002 gives 2,500,000;
            // unchecking both gives 0 and disables it again.
            Tap(Check(list, "50001"));
            Assert.True(host.Run(() => pay.IsEnabled));
            Assert.Equal(Money(1250000), Total());
            Tap(Check(list, "50002"));
            Assert.Equal(Money(2500000), Total());
            Tap(Check(list, "50002"));
            Tap(Check(list, "50001"));
            Assert.False(host.Run(() => pay.IsEnabled));
            Assert.Equal(Money(0), Total());

            Tap(Check(list, "50002"));
            // Only 50002 is checked, so the session must list it alone.
            host.Run(() => pay.Command.Execute(null));
            host.WaitUntil(() => host.CurrentPage is PlaceToPayView);
            var session = Session(host.Find<WebView>());
            Assert.Contains("50002", session);
            Assert.DoesNotContain("50001", session);
        }

        [Fact]
        public void InvoiceRowsDownloadAndPullToRefreshDropsTheSelection()
        {
            var list = OpenInvoices();

            // Each row's ImageButton downloads that invoice; its command takes the button's
            // CommandParameter.
            var download = host.Run(() => Row(list, "50002").Descendants().OfType<ImageButton>().Single());
            host.Run(() => download.Command.Execute(download.CommandParameter));
            host.WaitUntil(() => !Progress);
            Assert.Equal(host.Url + "/invoice/ui/invoice/50002", Browser.Opened.Last());

            Tap(Check(list, "50001"));
            // A refresh drops any checked invoice, so the total goes back to 0.
            host.Run(() => list.RefreshCommand.Execute(null));
            // Waits for both the refresh flag and the progress dialog to clear.
            host.WaitUntil(() => !host.Run(() => list.IsRefreshing) && !Progress);
            Assert.False(host.Run(() => host.Find<Button>(T("strPayButton")).IsEnabled));
            Assert.Equal(Money(0), Total());
        }

        [Fact]
        public void InvoiceDetailPaysItsInvoiceDownloadsItAndOpensTheLinks()
        {
            var list = OpenInvoices();
            // The row's index in ItemsSource, as NotifyRowTapped expects.
            var index = host.Run(() => list.ItemsSource.Cast<InvoiceModel>().ToList().FindIndex(i => i.Id == "50001"));
            host.Run(() => list.NotifyRowTapped(index, null));
            host.WaitUntil(() => host.CurrentPage is InvoiceDetailView && !Progress);
            Assert.NotNull(host.Find<Label>("50001"));
            // The amount under the number and the total: the data's InvoiceTotal.
            Assert.Equal(2, host.Run(() => host.CurrentPage.Descendants().OfType<Label>().Count(l => l.Text == Money(1250000))));
            Assert.True(host.Run(() => host.Find<Label>(string.Format(T("strNoticeSuspendedForDays"), 5)).IsVisible));
            // Unpaid on the server, so the detail shows the to-pay state.
            Assert.NotNull(host.Find<Label>(T("strStateInvoiceToPay")));

            Press(host.Find<Button>(T("strDownloadInvoice")));
            Assert.Equal(host.Url + "/invoice/ui/invoice/50001", Browser.Opened.Last());
            Tap(host.Find<Label>(T("strHistoryTransactions")));
            Assert.Equal(host.Url + "/invoice/ui/app/main.html#!/history?document=Transportes Demo S.A.S.", Browser.Opened.Last());
            Tap(host.Find<Label>(T("strFaqs")));
            Assert.Equal(host.Url + "/invoice/ui/Pdf/PREGUNTAS_FRECUENTES.pdf", Browser.Opened.Last());
            // The only image with a gesture opens the payment site.
            Tap(host.Run(() => host.CurrentPage.Descendants().OfType<Image>().Single(i => i.GestureRecognizers.Count > 0)));
            Assert.Equal(host.Url + "/placetopay/web/", Browser.Opened.Last());

            // Paid meanwhile: the server's refusal opens no payment, so the invoice is not left pending.
            try
            {
                Paid(50001);
                // Invoice 50001 was paid meanwhile, so the server refuses and the app shows its
                // message in a dialog.
                host.Run(() => host.Find<Button>(T("strPayInvoice")).Command.Execute(null));
                host.WaitUntil(() => host.Dialogs.Count > 0);
                Assert.Equal("No hay facturas pendientes por pagar", host.Run(() => host.Dialogs.Last().Message));
                // Answers the dialog with the translated accept text.
                host.AnswerDialog(T("strAccept"));
                host.WaitUntil(() => !Progress);
                // With no payment opened, the pay button stays offered.
                Assert.True(host.Run(() => host.Find<Button>(T("strPayInvoice")).IsVisible));
            }
            finally
            {
                Unpaid(50001);
            }

            // Unpaid again, so this payment goes through to checkout.
            Press(host.Find<Button>(T("strPayInvoice")));
            host.WaitUntil(() => host.CurrentPage is PlaceToPayView && !Progress);
            var session = Session(host.Find<WebView>());
            Assert.Contains("50001", session);
            Assert.DoesNotContain("50002", session);
            Instrumentation.SendBack(host.Activity);
            host.WaitUntil(() => host.CurrentPage is InvoiceDetailView && !Progress);
            // Paying once leaves the invoice pending here: no second payment from this page.
            Assert.NotNull(host.Find<Label>(T("strInvoicePending")));
            Assert.False(host.Run(() => host.Find<Button>(T("strPayInvoice")).IsVisible));
        }

        [Fact]
        public void PaymentMethodsListsThePlacesToPay()
        {
            OpenPayments();
            // The tap gesture is on the label's container, not on the label.
            Tap(host.Find<Label>(T("strPaymentMethods")).Parent as View);
            host.WaitUntil(() => host.CurrentPage is PaymentMethodsView && host.Run(() => host.Find<ListView>().ItemsSource) != null);

            var titles = host.Run(() => host.Find<ListView>().ItemsSource.Cast<PaymentMethodsModel>().Select(m => m.Title).ToList());
            // The first entry is the translated points-of-payment title.
            Assert.Equal(T("strPointsPay"), titles[0]);
            Assert.Contains("Bancolombia", titles);
            // Checks the description of one fixed entry against its translated text.
            Assert.Equal(T("strEfecty"), host.Run(() => host.Find<ListView>().ItemsSource.Cast<PaymentMethodsModel>().Single(m => m.Title == "Efecty").Description));
        }

        [Fact]
        public void PaymentsTabLinksOpenThePaymentSiteHistoryAndQuestions()
        {
            OpenPayments();

            Tap(host.Run(() => host.CurrentPage.Descendants().OfType<Image>().Single(i => i.GestureRecognizers.Count > 0)));
            Assert.Equal(host.Url + "/placetopay/web/", Browser.Opened.Last());
            Tap(host.Find<Label>(T("strHistoryTransactions")));
            Assert.Equal(host.Url + "/invoice/ui/app/main.html#!/history?document=Transportes Demo S.A.S.", Browser.Opened.Last());
            Tap(host.Find<Label>(T("strFaqs")));
            Assert.Equal(host.Url + "/invoice/ui/Pdf/PREGUNTAS_FRECUENTES.pdf", Browser.Opened.Last());
        }

        [Fact]
        public void InvoicesPaidMeanwhileAreRefusedWithTheServersMessageAndLeaveNothingToPay()
        {
            OpenPayments();
            try
            {
                Paid(50001);
                Paid(50002);
                host.Run(() => host.Find<Button>(T("strPayButton")).Command.Execute(null));
                host.WaitUntil(() => host.Dialogs.Count > 0);
                Assert.Equal("No hay facturas pendientes por pagar", host.Run(() => host.Dialogs.Last().Message));
                host.AnswerDialog(T("strAccept"));
                host.WaitUntil(() => !Progress);
                Assert.IsType<InvoiceResumeView>(host.CurrentPage);

                Tap(host.Find<Label>(T("strInvoice") + " (2)").Parent as View);
                host.WaitUntil(() => host.CurrentPage is InvoicesView && !Progress);
                Assert.True(host.Run(() => host.Find<Label>(T("strWithOutInvoices")).IsVisible));
                Instrumentation.SendBack(host.Activity);
                host.WaitUntil(() => host.CurrentPage is InvoiceResumeView && host.Find<Label>(T("strInvoice") + " (0)") != null && !Progress);
                Assert.False(host.Run(() => host.Find<Button>(T("strPayButton")).IsEnabled));
                Assert.True(host.Run(() => host.Find<Label>(T("strDisableButtonMessage")).IsVisible));
            }
            finally
            {
                Unpaid(50001);
                Unpaid(50002);
            }
        }

        [Fact]
        public void ContactChannelsLeadToTheCountrysPhoneAndEmail()
        {
            // The server's in-memory data, taken from its DI container.
            var store = host.Server.Services.GetRequiredService<Store>();
            // Ecuador's menu leaves the Payments tab out; here it shows it, to reach Ecuador's channels too.
            var payments = store.Data["menus"]["2"].AsArray().Single(m => Store.Str(m, "Key") == "Payments");
            try
            {
                // Locked because the server reads the store on its own threads.
                lock (store)
                    payments["Enable"] = true;
                // One pass per user, each with the channel values expected for that user's
                // country, in order.
                foreach (var (user, password, channels) in new[] { ("demo", "Demo2024", new[] { "+5716012345", "soporte@example.com" }), ("quito", "Quito2024", new[] { "+59322345678", "soporte.ec@example.com" }) })
                {
                    OpenPayments(user, password);
                    Tap(host.Find<Label>(T("strContactUsLower")));
                    host.WaitUntil(() => host.CurrentPage is ContactView && host.Run(() => host.Find<ListView>().ItemsSource) != null);

                    // Taps the first rendered contact row, whichever it is.
                    Tap(Row(host.Find<ListView>(), _ => true));
                    host.WaitUntil(() => host.CurrentPage is ContactDetailView);
                    Assert.Equal(channels, host.Run(() => host.Find<ListView>().ItemsSource.Cast<ContactInformationModel>().Select(c => c.Value).ToArray()));
                }
            }
            finally
            {
                // Puts the menu entry back to hidden for later tests.
                lock (store)
                    payments["Enable"] = false;
            }
        }

        /// <summary>
        /// Resolves a translation straight from the app's container, off the UI thread.
        /// </summary>
        static string T(string key) => Alteza.Mobile.Cross.Startup.Resolve<ITranslateService>().Get(key);

        /// <summary>
        /// "$" plus the amount grouped with no decimals in the current culture; under en-US,
        /// 1250000 gives "$1,250,000".
        /// </summary>
        static string Money(double amount) => "$" + amount.ToString("N0", CultureInfo.CurrentCulture);

        /// <summary>
        /// True while any progress dialog is showing.
        /// </summary>
        bool Progress => Dialog.Showing.OfType<ProgressDialog>().Any();

        void OpenPayments(string user = "demo", string password = "Demo2024")
        {
            host.SignIn(user, password);
            // After sign-in, the current page's parent is the tabbed home page.
            var home = host.Run(() => (TabbedPage)host.CurrentPage.Parent);
            host.Run(() => home.CurrentPage = home.Children.OfType<InvoiceResumeView>().Single());
            // Only demo's customer has invoices: its two load.
            host.WaitUntil(() => (user != "demo" || host.Find<Label>(T("strInvoice") + " (2)") != null) && !Progress);
        }

        /// <summary>A user taps "pay" on the Payments tab; the app waits four seconds on the way.</summary>
        void PayAll()
        {
            var pay = host.Find<Button>(T("strPayButton"));
            // Asserts the button is enabled first, so a disabled button fails here rather than at
            // the wait.
            Assert.True(host.Run(() => pay.IsEnabled));
            host.Run(() => pay.Command.Execute(null));
            host.WaitUntil(() => host.CurrentPage is PlaceToPayView && !Progress);
        }

        ListView OpenInvoices()
        {
            OpenPayments();
            Tap(host.Find<Label>(T("strInvoice") + " (2)").Parent as View);
            // Waits until both invoices have loaded into the list.
            host.WaitUntil(() => host.CurrentPage is InvoicesView && !Progress && host.Run(() => host.Find<ListView>().ItemsSource?.Cast<object>().Count()) == 2);
            return host.Find<ListView>();
        }

        /// <summary>The total of the checked invoices, beside "deposit" under the list.</summary>
        string Total() => host.Run(() => ((Grid)host.Find<Label>(T("strDeposit")).Parent).Children.OfType<Label>().Last().Text);

        /// <summary>The checkout page that the web view shows, as the payment site serves it.</summary>
        string Session(WebView view)
        {
            // The web view's Source must be a URL source pointing at a checkout session.
            var url = host.Run(() => ((UrlWebViewSource)view.Source).Url);
            Assert.StartsWith(host.Url + "/placetopay/web/session/", url);
            using var client = new HttpClient();
            return client.GetStringAsync(url).GetAwaiter().GetResult();
        }

        /// <summary>The shown row of an invoice: the view of its cell, as the list renders it.</summary>
        View Row(ListView list, string id) => Row(list, item => (item as InvoiceModel)?.Id == id);

        /// <summary>
        /// Walks only the list's direct native children that are renderers, so only rows actually
        /// rendered can be found; the first cell view whose item matches wins.
        /// </summary>
        View Row(ListView list, Func<object, bool> item) => host.Run(() =>
            Views((ViewGroup)Platform.GetRenderer(list).View).Select(v => v.Element).OfType<View>()
                .First(v => v.Parent is ViewCell && item(v.BindingContext)));

        /// <summary>
        /// The parent of the row's ExtendedCheck carries the tap gesture.
        /// </summary>
        View Check(ListView list, string id) => host.Run(() => (View)Row(list, id).Descendants().OfType<ExtendedCheck>().Single().Parent);

        static IEnumerable<Xamarin.Forms.Platform.Android.IVisualElementRenderer> Views(ViewGroup group)
        {
            // Yields direct children only, skipping views that are not renderers.
            for (var i = 0; i < group.ChildCount; i++)
            {
                if (group.GetChildAt(i) is Xamarin.Forms.Platform.Android.IVisualElementRenderer renderer)
                    yield return renderer;
            }
        }

        void Press(Button button)
        {
            // Runs the command with its parameter, then waits for any progress dialog to close.
            host.Run(() => button.Command.Execute(button.CommandParameter));
            host.WaitUntil(() => !Progress);
        }

        /// <summary>A user taps the view: its tap gesture's command runs.</summary>
        void Tap(View view)
        {
            host.Run(() =>
            {
                // Runs the first tap gesture with its own CommandParameter.
                var tap = view.GestureRecognizers.OfType<TapGestureRecognizer>().First();
                tap.Command.Execute(tap.CommandParameter);
            });
            host.WaitForIdle();
        }

        /// <summary>
        /// Marks the invoice paid through the server's test hook and asserts the request succeeded.
        /// </summary>
        void Paid(int docNum) => Assert.True(new HttpClient().PostAsync($"{host.Url}/test/invoices/{docNum}/paid", null).GetAwaiter().GetResult().IsSuccessStatusCode);

        /// <summary>Puts an invoice that a test paid back as the data has it.</summary>
        void Unpaid(int docNum)
        {
            var store = host.Server.Services.GetRequiredService<Store>();
            lock (store)
                store.Items("accounts").SelectMany(a => a["invoices"].AsArray()).First(i => Store.Num(i, "InvoiceDocNum") == docNum)["paid"] = false;
        }
    }
}
