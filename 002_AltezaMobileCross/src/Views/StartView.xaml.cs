/*
 * Page that forwards each appearance to its binding context's OnAppering when that context
 * implements IEventPage.
 */
using System;
using Alteza.Mobile.Cross.Helpers;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StartView : ContentPage
    {
        public StartView()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Any other binding context, including null, is skipped without notice.
            if (BindingContext is IEventPage eventPage)
                await eventPage.OnAppering();
        }
    }
}
