using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Controls
{
    /// <summary>
    /// Check box or radio button image; the renderer redraws it when Checked changes. Taps are
    /// handled by the gesture recognizers the page adds.
    /// </summary>
    public class ExtendedCheck : View
    {
        public static readonly BindableProperty CheckedProperty =
            BindableProperty.Create(nameof(Checked), typeof(bool), typeof(ExtendedCheck), false);

        public static readonly BindableProperty IsRadioButtonProperty =
            BindableProperty.Create(nameof(IsRadioButton), typeof(bool), typeof(ExtendedCheck), false);

        public bool Checked
        {
            get { return (bool)GetValue(CheckedProperty); }
            set { SetValue(CheckedProperty, value); }
        }

        public bool IsRadioButton
        {
            get { return (bool)GetValue(IsRadioButtonProperty); }
            set { SetValue(IsRadioButtonProperty, value); }
        }
    }
}
