/*
 * Forwards focus and text-change events from the source and destination fields to the page's view
 * model, tagging each call with the field that raised it; any event arriving while BindingContext
 * is not an AssignRouteViewModel is ignored.
 */
using Alteza.Mobile.Cross.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AssignRouteView : ContentPage
	{
		public AssignRouteView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Async void so it can serve as an event handler while still awaiting the view model's
		/// focus work.
		/// </summary>
		async void Destination_Focused(object sender, FocusEventArgs e)
		{
			if (BindingContext is AssignRouteViewModel viewModel)
			{
				await viewModel.OnFocus(AssignRouteViewModel.Type.Destination);
			}
		}

		/// <summary>
		/// Unlike focus, the text-change call is synchronous and returns nothing to await.
		/// </summary>
		void Destination_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (BindingContext is AssignRouteViewModel viewModel)
			{
				viewModel.OnTextChange(AssignRouteViewModel.Type.Destination);
			}
		}

		async void Source_Focused(object sender, FocusEventArgs e)
		{
			if (BindingContext is AssignRouteViewModel viewModel)
			{
				await viewModel.OnFocus(AssignRouteViewModel.Type.Source);
			}
		}

		void Source_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (BindingContext is AssignRouteViewModel viewModel)
			{
				viewModel.OnTextChange(AssignRouteViewModel.Type.Source);
			}
		}

	}
}
