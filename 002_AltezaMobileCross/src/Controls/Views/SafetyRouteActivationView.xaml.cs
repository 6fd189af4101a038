/*
 * Shows onboarding tooltips on the children of mainLayout2. When the Renderer property changes, it
 * waits one second and then re-triggers the tooltip on every child. Focusing a badge re-triggers
 * only that badge, and clicking one turns tooltips off for all children. A tooltip shows only
 * while the bound view model has ShowOnboarding set.
 */
using System;
using System.Threading.Tasks;
using Alteza.Mobile.Cross.Controls.ViewModels;
using Alteza.Mobile.Cross.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Controls.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SafetyRouteActivationView : ContentView
    {
        public SafetyRouteActivationView ()
		{
            InitializeComponent ();
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            switch(propertyName)
            {
                case "Renderer":
                    InitTooltip();
                    break;
            }
        }

       
        public async void InitTooltip()
        {
            // Children are read after the delay, so views added to mainLayout2 in that second are
            // included.
            await WaitAndExecute(1000, () => {
                foreach (var item in mainLayout2.Children)
                {
                    ShowTooltip(item);
                }
            });
        }

        protected async Task WaitAndExecute(int milisec, Action actionToExecute)
        {
            await Task.Delay(milisec);
            actionToExecute();
        }

        private void CustomBadge_Focused(object sender, FocusEventArgs e)
        {
            ShowTooltip((View)sender);
        }

        private void ShowTooltip(View control)
        {
            var show = false;
            // A null or other binding context leaves show false, so no tooltip is re-triggered.
            var viewModel = BindingContext as SafetyRouteActivationViewModel;

            if (viewModel != null)
            {
                show = viewModel.ShowOnboarding;
            }

            if (TooltipEffect.GetHasTooltip(control) && show && control.IsVisible)
            {
                // Setting false then true gives a real value change; setting true again would
                // change nothing.
                TooltipEffect.SetHasTooltip(control, false);
                TooltipEffect.SetHasTooltip(control, true);
            }
        }

        private void CustomBadge_Clicked(object sender, EventArgs e)
        {
            foreach (var item in mainLayout2.Children)
            {
                if(TooltipEffect.GetHasTooltip(item))
                {
                    TooltipEffect.SetHasTooltip(item, false);
                }
            }
        }
    }   
}
