using System.Linq;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Behavior
{
    /// <summary>
    /// Keeps only the digits of a phone number. A number with its country code ("+593 991234567",
    /// as the contact form holds a saved number) stays as it is.
    /// </summary>
    public class PhoneNumberMaskBehavior : EntryTextBehavior
    {
        protected override void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue) || e.NewTextValue.StartsWith("+"))
            {
                return;
            }

            var digits = new string(e.NewTextValue.Where(char.IsDigit).ToArray());
            if (digits != e.NewTextValue)
            {
                ((Entry)sender).Text = digits;
            }
        }
    }
}
