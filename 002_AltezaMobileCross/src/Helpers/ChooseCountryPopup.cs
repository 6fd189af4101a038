/*
 * Builds the country picker as a popup in code. Its list starts with every country and the
 * caller's choice selected, typing narrows it, and a tap passes the tapped CountryModel back
 * through CountrySelectedCommand.
 */
using System.Linq;
using System.Windows.Input;
using Alteza.Mobile.Cross.Resources;
using Alteza.Mobile.Model.CountryPicker;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Helpers
{
    /// <summary>
    /// A popup that lists the countries, filtered by the search text. Tapping one hands it to
    /// CountrySelectedCommand and closes the popup.
    /// </summary>
    public class ChooseCountryPopup : PopupPage
    {
        private readonly ListView countries;

        public ICommand CountrySelectedCommand { get; set; }

        public ChooseCountryPopup(CountryModel selected)
        {
            var search = new SearchBar { Placeholder = AppResources.strSearchCountry };
            // The handler reads countries, which is assigned just below; this works because it
            // only runs on later typing. Matching is a case-insensitive substring of the name, so
            // "ARG" keeps Argentina, and null text keeps every country.
            search.TextChanged += (sender, e) => countries.ItemsSource = CountryHelper.Countries
                .Where(x => x.CountryName.IndexOf(e.NewTextValue ?? string.Empty, System.StringComparison.OrdinalIgnoreCase) >= 0).ToList();

            countries = new ListView
            {
                ItemsSource = CountryHelper.Countries,
                SelectedItem = selected,
                ItemTemplate = new DataTemplate(() =>
                {
                    var cell = new TextCell();
                    cell.SetBinding(TextCell.TextProperty, nameof(CountryModel.CountryName));
                    // The detail shows the calling code with a plus, so 34 appears as "+34".
                    cell.SetBinding(TextCell.DetailProperty, nameof(CountryModel.CountryCode), stringFormat: "+{0}");
                    return cell;
                })
            };
            countries.ItemTapped += async (sender, e) =>
            {
                // The command gets the selection before the popup is popped.
                CountrySelectedCommand?.Execute(e.Item);
                await PopupNavigation.Instance.PopAsync();
            };

            Content = new Frame
            {
                Margin = new Thickness(20, 60),
                BackgroundColor = Color.White,
                Content = new StackLayout
                {
                    Children = { new Label { Text = AppResources.strSelectCountry, FontAttributes = FontAttributes.Bold }, search, countries }
                }
            };
        }
    }
}
