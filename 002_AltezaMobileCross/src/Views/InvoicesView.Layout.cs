/*
 * Assembles the invoices page in code: a list bound to Invoices with pull-to-refresh, a total and
 * a pay button, an empty-state picture, a warning strip and an error view, each shown or hidden by
 * bindings.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.Application;
using ListView = Xamarin.Forms.ListView;
using VisualElement = Xamarin.Forms.VisualElement;

namespace Alteza.Mobile.Cross.Views
{
    public partial class InvoicesView : ContentPage
    {
        private InvoicesView pageListInvoices;
        private ListView lstInvoices;

        /// <summary>
        /// Resolves a resource key through TranslateExtension and returns the translated text.
        /// </summary>
        private static string TranslateText(string key)
        {
            // Passes null as the service provider.
            return (string)((IMarkupExtension)new Helpers.TranslateExtension { Text = key }).ProvideValue(null);
        }

        /// <summary>
        /// Layout is built in code; grdError and grdContent share row 1, so the Error binding
        /// decides which one shows.
        /// </summary>
        private void InitializeComponent()
        {
            pageListInvoices = this;
            if (StyleId == null)
            {
                StyleId = "pageListInvoices";
            }
            lstInvoices = new ListView(ListViewCachingStrategy.RecycleElement);
            if (lstInvoices.StyleId == null)
            {
                lstInvoices.StyleId = "lstInvoices";
            }

            Title = TranslateText("strInvoice");
            On<iOS>().SetUseSafeArea(true);
            BackgroundColor = (Color)Application.Current.Resources["colorBackground"];
            lstInvoices.BackgroundColor = (Color)Application.Current.Resources["colorBackground"];
            lstInvoices.SetValue(ListView.FooterProperty, string.Empty);
            lstInvoices.SetValue(ListView.HasUnevenRowsProperty, true);
            lstInvoices.SetValue(ListView.IsPullToRefreshEnabledProperty, true);
            lstInvoices.SetBinding(ListView.IsRefreshingProperty, new Binding("IsRefreshing"));
            lstInvoices.SetBinding(ListView.ItemsSourceProperty, new Binding("Invoices"));
            lstInvoices.SetBinding(ListView.RefreshCommandProperty, new Binding("RefreshCommand"));
            lstInvoices.SeparatorColor = (Color)Application.Current.Resources["colorLine"];
            lstInvoices.SetValue(View.VerticalOptionsProperty, LayoutOptions.FillAndExpand);

            var selectedInvoiceBehavior = new Behavior.EventToCommandBehavior
            {
                EventName = "ItemTapped"
            };
            selectedInvoiceBehavior.SetBinding(Behavior.EventToCommandBehavior.CommandProperty, new Binding("SelectedInvoiceCommand"));
            lstInvoices.Behaviors.Add(selectedInvoiceBehavior);

            lstInvoices.ItemTemplate = new DataTemplate(() =>
            {
                var cell = new ViewCell();
                var webImgIcon = new Image
                {
                    Aspect = Aspect.AspectFit,
                    HeightRequest = 70,
                    Margin = new Thickness(10, 0),
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 70
                };

                webImgIcon.SetBinding(Image.SourceProperty, new Binding("Plate", stringFormat: "https://images.example/plates/{0}.jpeg"));
                webImgIcon.SetBinding(Image.IsVisibleProperty, new Binding("Plate", converter: new Converters.StringEmptyVisibilityConverter()));
                var imgHelmet = new Image
                {
                    Aspect = Aspect.AspectFit,
                    HeightRequest = 70,
                    Margin = new Thickness(10, 0),
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 70
                };

                imgHelmet.Source = ImageSource.FromFile("helmet");

                var tapP2p = new TapGestureRecognizer();
                tapP2p.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("GoToPlaceToPayCommand"));
                var lblTotalPay = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 22,
                    HorizontalOptions = LayoutOptions.End,
                    Margin = new Thickness(0, 4, 16, 8),
                    TextColor = (Color)Application.Current.Resources["colorBlackText"],
                    VerticalOptions = LayoutOptions.Center
                };
                lblTotalPay.SetBinding(Label.TextProperty, new Binding("TotalPay", converter: (IValueConverter)Application.Current.Resources["ValueGlobalizationConverter"]));

                var gdrInf = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(0.3, GridUnitType.Star) },
                        new RowDefinition { Height = new GridLength(0.7, GridUnitType.Star) }
                    },
                    Children =
                    {
                        {
                            new Label
                            {
                                FontSize = 12,
                                HorizontalOptions = LayoutOptions.End,
                                Margin = new Thickness(0, 5, 16, 0),
                                Text = TranslateText("strDeposit"),
                                VerticalOptions = LayoutOptions.End
                            }, 1, 0
                        },
                        {
                            new Image
                            {
                                Aspect = Aspect.AspectFit,
                                HorizontalOptions = LayoutOptions.StartAndExpand,
                                Margin = new Thickness(10, 8, 5, 5),
                                Source = "logop2p",
                                VerticalOptions = LayoutOptions.Center,
                                GestureRecognizers =
                                {
                                    tapP2p
                                }
                            }, 0, 1
                        },
                        { lblTotalPay, 1, 1 }
                    }
                };

                var btnPayInvoice = new Button
                {
                    HeightRequest = 56,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                btnPayInvoice.SetBinding(Button.CommandProperty, new Binding("GoToPlaceToPayInvoiceCheckListCommand"));
                btnPayInvoice.SetBinding(VisualElement.IsEnabledProperty, new Binding("CanPay"));
                btnPayInvoice.SetBinding(VisualElement.StyleProperty, new Binding("CanPay", converter: (IValueConverter)Application.Current.Resources["PayButtonStyleConverter"]));
                btnPayInvoice.SetBinding(Button.TextProperty, new Binding("CanPay", converter: new Helpers.TranslateConverter(), converterParameter: "strPayButton"));

                var brdPage = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = new GridLength(0.3, GridUnitType.Star) },
                        new RowDefinition { Height = new GridLength(0.7, GridUnitType.Star) }
                    },
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(0.4, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) },
                    },
                    Children =
                    {
                        {webImgIcon, 0,0},
                        {imgHelmet, 1,0 },
                        {gdrInf, 1,1},
                        {new StackLayout
                                {
                                    Margin = new Thickness(0, 0, 0, -5),
                                    Children =
                                    {
                                        btnPayInvoice
                                    },
                                }, 0, 3, 2, 3
                        }
                    }
                };
                var stkMainSeparator = new StackLayout
                {
                    Children =
                    {
                        new FFImageLoading.Svg.Forms.SvgCachedImage
                        {
                            HeightRequest = 2,
                            Margin = new Thickness(16, 0),
                            Source = ImageSource.FromFile("top_separator.svg"),
                            WidthRequest = 271
                        },
                        brdPage,
                        new FFImageLoading.Svg.Forms.SvgCachedImage
                        {
                            HeightRequest = 2,
                            Margin = new Thickness(16, 0),
                            Source = ImageSource.FromFile("top_separator.svg"),
                            WidthRequest = 271
                        },
                    }
                };
                var pacView = new Xamarin.Forms.PancakeView.PancakeView
                {
                    BackgroundGradientEndColor = Color.Transparent,
                    CornerRadius = 10,
                    Content = stkMainSeparator,
                    HasShadow = true,
                    Margin = new Thickness(10,3),
                    BackgroundGradientStartColor = (Color)Application.Current.Resources["colorMainBackground"],
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = 0,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                cell.View = pacView;
                return cell;
            });
            // The rows are InvoiceModel items; CreateInvoiceCell builds the cell written for them.
            lstInvoices.ItemTemplate = new DataTemplate(CreateInvoiceCell);

            var errorView = new Controls.Views.ErrorView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            errorView.SetBinding(BindableObject.BindingContextProperty, new Binding("."));

            var grdWarning = new Grid
            {
                Children =
                {
                    new Controls.Views.SuspensionNoticeView()
                }
            };
            grdWarning.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowWarning"));

            var grdError = new Grid
            {
                Children =
                {
                    errorView
                }
            };
            grdError.SetBinding(VisualElement.IsVisibleProperty, new Binding("Error"));

            var grdWithoutInvoices = new Grid
            {
                Margin = new Thickness(0, 250),
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                },
                Children =
                {
                    {
                        new Image
                        {
                            HorizontalOptions = LayoutOptions.Center,
                            HeightRequest=180,
                            WidthRequest=180,
                            Source="without_invoices",
                            VerticalOptions = LayoutOptions.End
                        }, 0, 0
                    },
                    {
                        new Label
                        {
                            FontSize = 17,
                            HorizontalOptions = LayoutOptions.Center,
                            HorizontalTextAlignment = TextAlignment.Center,
                            Margin=new Thickness(30),
                            Text = TranslateText("strWithOutInvoices")
                        }, 0, 1
                    }
                }
            };
            grdWithoutInvoices.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasInvoices", converter: (IValueConverter)Application.Current.Resources["InvertBooleanConverter"]));

            var tapPlaceToPay = new TapGestureRecognizer();
            tapPlaceToPay.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("GoToPlaceToPayCommand"));

            var lblTotalPayAll = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 22,
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0, 4, 16, 8),
                TextColor = (Color)Application.Current.Resources["colorBlackText"],
                VerticalOptions = LayoutOptions.Center
            };
            lblTotalPayAll.SetBinding(Label.TextProperty, new Binding("TotalPay", converter: (IValueConverter)Application.Current.Resources["ValueGlobalizationConverter"]));

            var grdTotal = new Grid
            {
                BackgroundColor = (Color)Application.Current.Resources["colorMainBackground"],
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(0.3, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(0.7, GridUnitType.Star) }
                },
                Children =
                {
                    {
                        new Label
                        {
                            FontSize = 12,
                            HorizontalOptions = LayoutOptions.End,
                            Margin = new Thickness(0, 5, 16, 0),
                            Text = TranslateText("strDeposit"),
                            VerticalOptions = LayoutOptions.End
                        }, 1, 0
                    },
                    {
                        new Image
                        {
                            HorizontalOptions = LayoutOptions.StartAndExpand,
                            Margin = new Thickness(10, 8, 5, 5),
                            Source = "logop2p",
                            VerticalOptions = LayoutOptions.Center,
                            GestureRecognizers =
                            {
                                tapPlaceToPay
                            }
                        }, 0, 1
                    },
                    { lblTotalPayAll, 1, 1 }
                }
            };

            var btnPayMultipleInvoice = new Button
            {
                HeightRequest = 56,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = TranslateText("strPayButton")
            };
            btnPayMultipleInvoice.SetBinding(Button.CommandProperty, new Binding("GoToPlaceToPayInvoiceCheckListCommand"));
            btnPayMultipleInvoice.SetBinding(VisualElement.IsEnabledProperty, new Binding("CanPay"));
            btnPayMultipleInvoice.SetBinding(VisualElement.StyleProperty, new Binding("CanPay", converter: (IValueConverter)Application.Current.Resources["PayButtonStyleConverter"]));

            var grdInvoices = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength( 1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(75) },
                    new RowDefinition { Height = new GridLength(0, GridUnitType.Auto) }
                },
                Children =
                {
                    { lstInvoices, 0, 0 },
                    { grdTotal, 0, 1 },
                    {
                        new StackLayout
                        {
                            Margin = new Thickness(0, 0, 0, -5),
                            Children =
                            {
                                btnPayMultipleInvoice
                            },
                        }, 0, 2
                    }
                }
            };
            grdInvoices.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasInvoices"));

            var grdContent = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(0, GridUnitType.Auto) }
                },
                Children =
                {
                    { grdWithoutInvoices, 0, 0 },
                    { grdInvoices, 0, 0 }
                }
            };
            grdContent.SetBinding(VisualElement.IsVisibleProperty, new Binding("Error", converter: (IValueConverter)Application.Current.Resources["InvertBooleanConverter"]));

            Content = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(0, GridUnitType.Auto) },
                    new RowDefinition { Height = new GridLength(0, GridUnitType.Auto) }
                },
                Children =
                {
                    { grdWarning, 0, 0 },
                    { grdError, 0, 1 },
                    { grdContent, 0, 1 }
                }
            };
        }
    }
}
