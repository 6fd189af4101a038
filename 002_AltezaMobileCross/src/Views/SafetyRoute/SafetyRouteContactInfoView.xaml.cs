/*
 * Code-behind for a Xamarin.Forms page; its XAML layout is compiled at build time and loaded when
 * constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;



namespace Alteza.Mobile.Cross.Views.SafetyRoute
{
	[XamlCompilation(XamlCompilationOptions.Compile)]

	public partial class SafetyRouteContactInfoView : ContentPage
    {
      
		public SafetyRouteContactInfoView()
		{
			// Builds the XAML-defined controls, so any code using named elements must come after
			// this call.
			InitializeComponent();

            
        }
    }
}
