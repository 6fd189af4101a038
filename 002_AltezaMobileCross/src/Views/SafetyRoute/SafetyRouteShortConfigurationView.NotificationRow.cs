using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.CommunityToolkit.Behaviors.Internals;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Alteza.Mobile.Cross.Views.SafetyRoute
{
    public partial class SafetyRouteShortConfigurationView : ContentPage
    {
        private sealed partial class NotificationRowTemplate
        {
            internal object LoadDataTemplate()
            {
                var notificationCell = new ViewCell();
                // Each cell gets its own name scope, so the repeated "txtNotifyValue" name is
                // registered once per row without colliding with other rows.
                var nameScope = new NameScope();
                NameScope.SetNameScope(notificationCell, nameScope);

                // The row's command bindings use this element as their source, because the row's
                // own BindingContext is the list item and the commands live on the page's
                // BindingContext.
                var safetyRouteConfig = root.FindByName<object>("safetyRouteConfig");

                var txtNotifyValue = new Entry();
                ((INameScope)nameScope).RegisterName("txtNotifyValue", txtNotifyValue);
                // StyleId is filled only when it is still empty, so a value set earlier is kept.
                if (txtNotifyValue.StyleId == null)
                    txtNotifyValue.StyleId = "txtNotifyValue";

                var grid = new Grid
                {
                    Margin = new Thickness(20, 10),
                    RowSpacing = 1,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Star },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Auto }
                    }
                };
                // A row hidden through NotifyConfiguration.Visible takes no space in the list.
                grid.SetBinding(VisualElement.IsVisibleProperty, "NotifyConfiguration.Visible");
                grid.BackgroundColor = (Color)FindResource("colorBackground");

                var titleLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    Style = (Style)FindResource("TitleText"),
                    VerticalOptions = LayoutOptions.Center
                };
                titleLabel.SetBinding(Label.TextProperty, "Title");
                grid.Children.Add(titleLabel);

                var valueLayout = new StackLayout
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal
                };
                Grid.SetRow(valueLayout, 1);
                Grid.SetColumn(valueLayout, 0);
                // Disabling the layout disables the description, the entry and the unit label
                // together.
                valueLayout.SetBinding(VisualElement.IsEnabledProperty, "NotifyConfiguration.Enabled");

                var descriptionLabel = new Label
                {
                    Style = (Style)FindResource("DescriptionText"),
                    LineHeight = 1.5,
                    VerticalOptions = LayoutOptions.Center
                };
                descriptionLabel.SetBinding(Label.TextProperty, "Description");
                valueLayout.Children.Add(descriptionLabel);

                txtNotifyValue.SetBinding(VisualElement.IsVisibleProperty, "NotifyConfiguration.Parameters");
                txtNotifyValue.SetBinding(Entry.TextProperty, "NotifyConfiguration.ParamenterValue");
                txtNotifyValue.AutomationId = "txtNotifyValue";
                txtNotifyValue.FontSize = 14;
                txtNotifyValue.TextColor = (Color)FindResource("colorDescriptionText");
                txtNotifyValue.Keyboard = Keyboard.Numeric;
                txtNotifyValue.WidthRequest = 50;

                // Accepted range is 5 to 2880 minutes inclusive; 2880 minutes is two days.
                var numericValidation = new NumericValidationBehavior
                {
                    MinimumValue = 5,
                    MaximumValue = 2880
                };
                // IsValid is written by the behavior and read by the error label, which shows only
                // while the value is invalid, through the inverted converter.
                numericValidation.SetBinding(ValidationBehavior.IsValidProperty, "NotifyConfiguration.IsValid");
                txtNotifyValue.Behaviors.Add(numericValidation);

                var notificationChanged = new Behavior.EventToCommandBehavior();
                notificationChanged.SetBinding(Behavior.EventToCommandBehavior.CommandProperty,
                    new Binding("BindingContext.NotificationChangedCommand", source: safetyRouteConfig));
                // The command runs on every property change of the entry, not only on text
                // changes, so NotificationChangedCommand must tolerate repeated calls carrying the
                // same item.
                notificationChanged.SetValue(Behavior.EventToCommandBehavior.EventNameProperty, "PropertyChanged");
                // "." passes the whole list item as the parameter, so the command knows which
                // notification changed.
                notificationChanged.SetBinding(Behavior.EventToCommandBehavior.CommandParameterProperty, ".");
                txtNotifyValue.Behaviors.Add(notificationChanged);
                valueLayout.Children.Add(txtNotifyValue);

                var minutesLabel = new Label
                {
                    Style = (Style)FindResource("DescriptionText"),
                    LineHeight = 1.5,
                    Text = "min",
                    MinimumWidthRequest = 30,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                minutesLabel.SetBinding(VisualElement.IsVisibleProperty, "NotifyConfiguration.Parameters");
                valueLayout.Children.Add(minutesLabel);
                grid.Children.Add(valueLayout);

                var enabledSwitch = new Switch();
                // The switch spans the title and value rows, so it stays vertically centred beside
                // both.
                Grid.SetRowSpan(enabledSwitch, 2);
                Grid.SetColumn(enabledSwitch, 1);
                // The switch's context is set to the row item explicitly, so root.Switch_Toggled
                // can read the item from the sender's BindingContext.
                enabledSwitch.SetBinding(BindableObject.BindingContextProperty, ".");
                enabledSwitch.SetBinding(Switch.IsToggledProperty, "Value");
                enabledSwitch.Style = (Style)FindResource("SwitchStyle");
                enabledSwitch.HorizontalOptions = LayoutOptions.End;
                enabledSwitch.VerticalOptions = LayoutOptions.Center;
                enabledSwitch.Toggled += root.Switch_Toggled;
                enabledSwitch.SetBinding(VisualElement.IsEnabledProperty, "NotifyConfiguration.Enabled");

                var disableTap = new TapGestureRecognizer();
                disableTap.SetBinding(TapGestureRecognizer.CommandProperty,
                    new Binding("BindingContext.DisableNotificationCommand", source: safetyRouteConfig));
                // The tap passes the row item to DisableNotificationCommand, in addition to the
                // Toggled handler.
                disableTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                enabledSwitch.GestureRecognizers.Add(disableTap);
                grid.Children.Add(enabledSwitch);

                var errorLabel = new Label();
                errorLabel.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("NotifyConfiguration.IsValid", converter: (IValueConverter)FindResource("InvertBooleanConverter")));
                Grid.SetRow(errorLabel, 2);
                Grid.SetColumn(errorLabel, 0);
                // The error message spans both columns, so it can use the width under the switch.
                Grid.SetColumnSpan(errorLabel, 2);
                errorLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                errorLabel.Style = (Style)FindResource("ErrorLabel");
                errorLabel.SetBinding(Label.TextProperty, "NotifyConfiguration.ValidationMsg");
                errorLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
                grid.Children.Add(errorLabel);

                notificationCell.View = grid;
                return notificationCell;
            }

            private object FindResource(string key)
            {
                foreach (var parent in parentValues)
                {
                    // Resources are searched from the nearest parent outward, so a key defined
                    // closer to the row overrides the same key defined further up.
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        return value;
                }
                // The application dictionary is the last place searched; its indexer throws if the
                // key is found nowhere.
                return Application.Current.Resources[key];
            }
        }
    }
}
