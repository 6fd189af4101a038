/*
 * Places a rounded badge frame over an image in one grid cell, where its End and Start options pin
 * it to the top right. The bindable properties push each new value straight into the inner image,
 * label or frame from their change callbacks, and BadgeText both fills the label and toggles the
 * frame. One tap recognizer covers the whole view and leads to OnClicked, so a tap anywhere on it
 * counts, not only on the image.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Controls.Views
{
    /// <summary>
    /// Image button with a badge bubble in its top right corner. A tap raises Clicked and then runs
    /// Command; the bubble shows only while BadgeText has content.
    /// </summary>
    public class CustomBadge : ContentView
    {
        /// <summary>
        /// Image source and style reach the inner Image only through these change callbacks, so an
        /// unset source shows no image.
        /// </summary>
        public static readonly BindableProperty ImageSourceProperty =
            BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(CustomBadge), null,
                propertyChanged: (b, o, n) => ((CustomBadge)b).image.Source = (ImageSource)n);

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CustomBadge), null);

        public static readonly BindableProperty BadgeTextProperty =
            BindableProperty.Create(nameof(BadgeText), typeof(string), typeof(CustomBadge), null,
                propertyChanged: (b, o, n) => ((CustomBadge)b).UpdateBadge());

        /// <summary>
        /// Change callbacks do not run for default values, so the constructor gives the frame the
        /// same red and the label the same size 10 to match the defaults of this property and of
        /// BadgeFontSize.
        /// </summary>
        public static readonly BindableProperty BadgeBackgroundColorProperty =
            BindableProperty.Create(nameof(BadgeBackgroundColor), typeof(Color), typeof(CustomBadge), Color.Red,
                propertyChanged: (b, o, n) => ((CustomBadge)b).badge.BackgroundColor = (Color)n);

        public static readonly BindableProperty BadgeFontSizeProperty =
            BindableProperty.Create(nameof(BadgeFontSize), typeof(double), typeof(CustomBadge), 10d,
                propertyChanged: (b, o, n) => ((CustomBadge)b).badgeLabel.FontSize = (double)n);

        public static readonly BindableProperty BadgeImageStyleProperty =
            BindableProperty.Create(nameof(BadgeImageStyle), typeof(Style), typeof(CustomBadge), null,
                propertyChanged: (b, o, n) => ((CustomBadge)b).image.Style = (Style)n);

        /// <summary>
        /// Field initializers run before the constructor body, so image and badgeLabel already
        /// exist when the constructor builds the badge around the label.
        /// </summary>
        readonly Image image = new Image();
        readonly Label badgeLabel = new Label { TextColor = Color.White, FontSize = 10, HorizontalTextAlignment = TextAlignment.Center };
        readonly Frame badge;

        public event EventHandler Clicked;

        public CustomBadge()
        {
            badge = new Frame
            {
                Padding = new Thickness(4, 1),
                CornerRadius = 8,
                HasShadow = false,
                BackgroundColor = Color.Red,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
                IsVisible = false,
                Content = badgeLabel
            };
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => OnClicked();
            GestureRecognizers.Add(tap);
            // The image goes first and the badge second, so the badge draws above the image in the
            // shared cell.
            Content = new Grid { Children = { image, badge } };
        }

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public string BadgeText
        {
            get { return (string)GetValue(BadgeTextProperty); }
            set { SetValue(BadgeTextProperty, value); }
        }

        public Color BadgeBackgroundColor
        {
            get { return (Color)GetValue(BadgeBackgroundColorProperty); }
            set { SetValue(BadgeBackgroundColorProperty, value); }
        }

        public double BadgeFontSize
        {
            get { return (double)GetValue(BadgeFontSizeProperty); }
            set { SetValue(BadgeFontSizeProperty, value); }
        }

        public Style BadgeImageStyle
        {
            get { return (Style)GetValue(BadgeImageStyleProperty); }
            set { SetValue(BadgeImageStyleProperty, value); }
        }

        /// <summary>
        /// Hidden for null or empty text: BadgeText "3" shows a bubble with 3, and "" hides it. The
        /// label text is updated in both cases.
        /// </summary>
        void UpdateBadge()
        {
            badgeLabel.Text = BadgeText;
            badge.IsVisible = !string.IsNullOrEmpty(BadgeText);
        }

        void OnClicked()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
            // Clicked handlers run before the command. The command always receives null and is
            // skipped when CanExecute(null) is false.
            if (Command != null && Command.CanExecute(null))
            {
                Command.Execute(null);
            }
        }
    }
}
