/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from XAML compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Controls.Views {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ActionsVehicleControl : global::Xamarin.Forms.ContentView {
		public ActionsVehicleControl ()
		{
			// Builds the children declared in XAML, so code that touches them belongs after this
			// call.
			InitializeComponent ();
		}
	}
}
