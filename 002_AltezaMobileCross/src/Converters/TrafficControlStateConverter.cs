/*
 * Turns a traffic-control state string into a translated label for Xamarin.Forms bindings: it
 * picks a resource key by substring checks and looks that key up in the translate service taken at
 * construction.
 */
using System;
using System.Globalization;
using Alteza.Mobile.Cross.Providers.Translate;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    [Preserve(AllMembers = true)]
    internal class TrafficControlStateConverter : IValueConverter
    {
        private readonly ITranslateService translate;

        public TrafficControlStateConverter()
        {
            // Resolved once per converter instance, so it must be resolvable before the converter
            // is created.
            translate = Startup.Resolve<ITranslateService>();
        }


        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-string or unmatched values send this empty key to the translate service.
            string result = string.Empty;
            if (value is string sValue)
            {
                // "ASSIGNING" must come before "ASSIGN". Otherwise "ASSIGNING" would match
                // "ASSIGN" and show the assigned label.
                if (sValue.Contains("ASSIGNING"))
                {
                    result = "strAssigning";
                }
                else if (sValue.Contains("ASSIGN"))
                {
                    result = "strStateAssigned";
                }
                else if (sValue.Contains("ARRIVED"))
                {
                    result = "strStateArrivedLocation";
                }
                else if (sValue.Contains("ON"))
                {
                    result = "strStateOnRoute";
                }
            }
            return translate.Get(result);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; two-way bindings throw here.
            throw new NotSupportedException();
        }
    }
}
