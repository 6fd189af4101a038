/*
 * Content page code-behind that, on disappearing, awaits OnAppering on its binding context when
 * that context implements IEventPage.
 */
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlaceToPayView : ContentPage
    {
        public PlaceToPayView()
        {
            InitializeComponent();
        }

        protected async override void OnDisappearing()
        {
            base.OnDisappearing();

            // Other binding contexts, or none, are skipped.
            if (BindingContext is IEventPage Page)
                await Page.OnAppering();
        }
    }
}
