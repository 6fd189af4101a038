/*
 * Page code-behind: on each appearance it calls LoadPopupNps on an IFeedback binding context, and
 * on iOS it sets a tapped cell's background to white.
 */
using System;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VehicleView : ContentPage
    {
        public VehicleView()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The as-cast yields null when the context is unset or not IFeedback, so the next call
            // is skipped.
            var currentPage = BindingContext as IFeedback;
            currentPage?.LoadPopupNps();
        }

        private void ViewCell_Tapped(object sender, EventArgs e)
        {
            // Other platforms leave the tapped cell's background unchanged.
            if (Device.RuntimePlatform == Device.iOS)
            {
                var item = (ViewCell)sender;
                if (item != null)
                    item.View.BackgroundColor = Color.White;
            }
        }
    }
}
