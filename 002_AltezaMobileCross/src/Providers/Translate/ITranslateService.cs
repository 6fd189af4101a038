namespace Alteza.Mobile.Cross.Providers.Translate
{
    /// <summary>
    /// Texts of the app's resources in the current culture.
    /// </summary>
    public interface ITranslateService
    {
        string TwoLetterISOLanguageName { get; }

        string Get(string key);
        string GetCultureName();
    }
}
