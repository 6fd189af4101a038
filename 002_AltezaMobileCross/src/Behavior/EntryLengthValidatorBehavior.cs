/*
 * Keeps an entry's text within a length range: text over MaxLength is cut back, and text shorter
 * than MinLength turns red until it is long enough or cleared.
 */
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Behavior
{
    /// <summary>
    /// Cuts the entry's text at MaxLength and shows it in red while it is shorter than MinLength.
    /// </summary>
    public class EntryLengthValidatorBehavior : EntryTextBehavior
    {
        Color validColor;
        bool marked;

        public int MinLength { get; set; }

        public int MaxLength { get; set; } = int.MaxValue;

        protected override void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var entry = (Entry)sender;
            var text = e.NewTextValue ?? string.Empty;
            if (text.Length > MaxLength)
            {
                entry.Text = text.Substring(0, MaxLength);
                return;
            }

            // Empty text counts as valid, so clearing the field removes the red. With MinLength 3,
            // "ab" turns red, and "abc" or "" brings back the saved colour.
            var valid = text.Length == 0 || text.Length >= MinLength;
            // marked keeps the saved colour from being overwritten with red on later invalid
            // changes; the colour is saved once, at the switch to invalid.
            if (!valid && !marked)
            {
                validColor = entry.TextColor;
                entry.TextColor = Color.Red;
                marked = true;
            }
            else if (valid && marked)
            {
                entry.TextColor = validColor;
                marked = false;
            }
        }
    }
}
