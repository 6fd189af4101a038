using Alteza.Mobile.Cross.Extensions;
using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Model.Login;
using System;
using System.Globalization;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Shows a date as dd/MM/yyyy in the user's time zone, or a translated "no information" text
    /// for an unset date.
    /// </summary>
    public class ShowDateOrLineConverter : ValueConverter<DateTimeOffset, string>
    {
        private ITranslateService translateService;

        public ShowDateOrLineConverter()
        {
            // The translation service is resolved once, when the converter is created.
            translateService = Startup.Resolve<ITranslateService>();
        }

        public override string Convert(DateTimeOffset value, Type targetType, object parameter, CultureInfo culture)
        {
            string valueShow = string.Empty;
            PreferencesModel preferences = SharedData.Preferences;

            // With no preferences loaded the result is empty.
            if (preferences != null)
            {
                int hoursDifference = preferences.TimeZone.HoursDifference;
                DateTime date = value.DateTime;

                // DateTime.MinValue marks a missing date.
                if (date == DateTime.MinValue)
                {
                    valueShow = translateService.Get("strMessageWitoutInformation");
                }
                else
                {
                    valueShow = date.ConvertToTimeZone(hoursDifference).ToString("dd/MM/yyyy");
                }
            }

            return valueShow;
        }

        public override DateTimeOffset ConvertBack(string value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
