using Plugin.Multilingual;
using Alteza.Mobile.Cross.Resources;
using System.Globalization;

namespace Alteza.Mobile.Cross.Providers.Translate;

public class TranslateService : ITranslateService
{
    public TranslateService()
    {
        // The default constructor pins resource lookups to the app's current culture, which may
        // differ from the device culture used by the language name below.
        AppResources.Culture = CrossMultilingual.Current.CurrentCultureInfo;
    }

    public TranslateService(CultureInfo cultureInfo)
    {
        AppResources.Culture = cultureInfo;
    }

    public string TwoLetterISOLanguageName => CrossMultilingual.Current.DeviceCultureInfo.TwoLetterISOLanguageName;

    /// <summary>
    /// Looks up the text in the culture set at construction; culture fallback is left to the
    /// resource manager.
    /// </summary>
    public string Get(string key)
    {
        return AppResources.ResourceManager.GetString(key, AppResources.Culture);
    }
    
    public string GetCultureName()
    {
        string languages = TwoLetterISOLanguageName;

        // Any language other than "en", including an empty name, maps to "Spanish".
        string result = languages switch
        {
            "en" => "English",
            "es" => "Spanish",
            _ => "Spanish"
        };

        return result;
    }
}
