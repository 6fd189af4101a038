using System.Linq;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Behavior
{
    /// <summary>
    /// Keeps only the digits of a phone number and shows a ten-digit number as (XXX) XXX-XXXX. A
    /// number with its country code ("+593 991234567", as the contact form holds a saved number)
    /// stays as it is.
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
            var masked = digits.Length == 10
                ? $"({digits.Substring(0, 3)}) {digits.Substring(3, 3)}-{digits.Substring(6)}"
                : digits;
            if (masked != e.NewTextValue)
            {
                ((Entry)sender).Text = masked;
            }
        }
    }
}
