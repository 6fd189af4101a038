/*
 * Forwards the page's appearing event to its binding context, awaiting OnAppering when that
 * context implements IEventPage.
 */
using System;
using System.Resources;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvoicesView : ContentPage
    {
        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // The as cast gives null for an unset or other-typed context, so nothing is called.
            IEventPage viewModel = this.BindingContext as IEventPage;

            if (viewModel != null)
            {
                await viewModel.OnAppering();
            }
        }
    }
}
