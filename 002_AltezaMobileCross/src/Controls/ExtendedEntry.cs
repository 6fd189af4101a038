using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Controls
{
    /// <summary>
    /// Entry that the Android renderer shows as a Material text input layout; it adds no members.
    /// </summary>
    public class ExtendedEntry : Entry
    {
    }
}
