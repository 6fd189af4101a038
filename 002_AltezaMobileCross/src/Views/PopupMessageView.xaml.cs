/*
 * Popup page from Rg.Plugins.Popup whose only code loads its compiled XAML layout; it adds no
 * behavior of its own.
 */
using Rg.Plugins.Popup.Pages;
using Alteza.Mobile.Cross.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupMessageView : PopupPage
    {
	    public PopupMessageView()
	    {
		    InitializeComponent();
	    }
    }
}
