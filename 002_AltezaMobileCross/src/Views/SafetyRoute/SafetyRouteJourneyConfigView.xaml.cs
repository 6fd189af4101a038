/*
 * Code-behind for a journey configuration page. Its text-change handlers put back the previous
 * text when an edit fails a numeric or name-character check, then ask the bound view model to
 * revalidate. A third handler starts the view model's search. Each handler touches the view model
 * only when BindingContext is a SafetyRouteJourneyConfigViewModel.
 */
using Alteza.Mobile.Cross.Extensions;
using Alteza.Mobile.Cross.ViewModels.SafetyRoute;
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views.SafetyRoute
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SafetyRouteJourneyConfigView : ContentPage
    {
        public SafetyRouteJourneyConfigView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any text that double.TryParse rejects, including an empty string, is replaced by the old
        /// value, so the entry cannot be left blank; revalidation runs either way.
        /// </summary>
        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // let's make sure the text can be parsed as a double.
            if (!double.TryParse(e.NewTextValue, out double _))
            {
                ((Entry)sender).Text = e.OldTextValue;
            }
            if (BindingContext is SafetyRouteJourneyConfigViewModel editPageViewModel)
            {
                editPageViewModel.ValidateJourneyConfig();
            }
        }

        private void OnTextNameChanged(object sender, TextChangedEventArgs e)
        {
            // Null or empty text skips both the character check and revalidation.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                return;
            }
            // Accepts only ASCII letters, spaces and characters in the range á through ü, so a
            // digit or punctuation mark puts back the old text.
            var regex = new Regex("^[a-zA-Zá-ü ]*$");
            if (!regex.IsMatch(e.NewTextValue))
            {
                ((Entry)sender).Text = e.OldTextValue;
            }
            // Validation runs only when the page is bound to a SafetyRouteJourneyConfigViewModel.
            if (BindingContext is SafetyRouteJourneyConfigViewModel editPageViewModel)
            {
                editPageViewModel.ValidateJourneyConfig();
            }
        }

        private void StartCall(object sender, EventArgs args)
        {
            if (BindingContext is SafetyRouteJourneyConfigViewModel safetyRouteJourneyConfig)
            {
                // The result of SearchCmd is not awaited, so this handler returns without waiting
                // for it.
                safetyRouteJourneyConfig.SearchCmd().GetAwaiter();
            }
        }
    }
}
