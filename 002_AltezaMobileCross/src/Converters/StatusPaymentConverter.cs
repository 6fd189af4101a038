using System;
using System.Globalization;
using Alteza.Mobile.Cross.Providers.Translate;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Invoice state text, applied only with the parameter "Detail" (in any case) and a bool value;
    /// otherwise the value passes through unchanged.
    /// </summary>
    public class StatusPaymentConverter : IValueConverter
    {
        private readonly ITranslateService translateService;

        public StatusPaymentConverter()
        {
            translateService = Startup.Resolve<ITranslateService>();
        }


        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = value;

            if (parameter != null)
            {
                var parameterString = parameter as string;
                if (parameterString != null && value is bool)
                {
                    var isPayment = (bool)value;
                    if (parameterString.ToLower() == "Detail".ToLower())
                    {
                        // True gives the pending text, false the to-pay text.
                        result = isPayment ? translateService.Get("strInvoicePending") : translateService.Get("strStateInvoiceToPay");
                    }
                }
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
