using System;
using Alteza.Mobile.Cross.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Helpers
{
    /// <summary>
    /// XAML markup extension that gives the text of a resource key in the current culture:
    /// {helpers:Translate strKey} or {helpers:Translate Text=strKey}. A key with no text gives the
    /// key itself.
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
                return string.Empty;

            return AppResources.ResourceManager.GetString(Text, AppResources.Culture) ?? Text;
        }
    }
}
