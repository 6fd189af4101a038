/*
 * Page whose content comes entirely from its compiled XAML markup, adding no code-side behavior.
 */
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationSettingView : ContentPage
    {
        public NotificationSettingView()
        {
            // Builds the page from its XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
