using System.Linq;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Behavior
{
    /// <summary>
    /// Removes special characters from the entry's text: only letters, digits and spaces stay.
    /// </summary>
    public class EspecialCharacterBehavior : EntryTextBehavior
    {
        protected override void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                return;
            }

            var clean = new string(e.NewTextValue.Where(c => char.IsLetterOrDigit(c) || c == ' ').ToArray());
            if (clean != e.NewTextValue)
            {
                ((Entry)sender).Text = clean;
            }
        }
    }
}
