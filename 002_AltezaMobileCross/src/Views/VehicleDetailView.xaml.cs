using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VehicleDetailView : ContentPage
    {
        public VehicleDetailView()
        {
            InitializeComponent();
            // One button per command of DefaultCommands, built in code below.
            BindableLayout.SetItemTemplate(stkCommands, CreateCommandButtonTemplate());
        }

        private DataTemplate CreateCommandButtonTemplate()
        {
            return new DataTemplate(() =>
            {
                var button = new Button()
                {
                    Padding = new Thickness(16, 0)
                };

                // Items get the action as BindingContext, so the command is taken from the
                // vehiclesDetails element's BindingContext instead; binding plain "DetailCommand"
                // would look for it on the action item.
                button.SetBinding(Button.CommandProperty, new Binding("BindingContext.DetailCommand", source: this.vehiclesDetails));
                // "." passes the whole action item, letting DetailCommand tell which action was
                // tapped.
                button.SetBinding(Button.CommandParameterProperty, new Binding("."));
                button.Style = (Style)FindStaticResource("CommandButtonDetail");
                button.SetBinding(Button.TextProperty, new Binding("Description", converter: (IValueConverter)FindStaticResource("StringCaseConverter"), converterParameter: "u"));

                return new Grid()
                {
                    Margin = new Thickness(0, 0, 10, 0),
                    Children =
                    {
                        button
                    }
                };
            });
        }

        /// <summary>
        /// Page resources win over application resources; returns null if neither has the key, and
        /// the casts above then pass null on.
        /// </summary>
        private object FindStaticResource(string key)
        {
            // Resources can be null when the page defines none.
            if (this.Resources != null && this.Resources.TryGetValue(key, out var value))
                return value;

            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;

            return null;
        }
    }
}
