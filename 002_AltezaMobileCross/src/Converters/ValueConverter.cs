using System;
using System.Globalization;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Converters
{
    /// <summary>
    /// Typed base of a binding converter. A value that is not of the source type is converted to
    /// it when it can be, and null gives the type's default.
    /// </summary>
    public abstract class ValueConverter<TSource, TTarget> : IValueConverter
    {
        public abstract TTarget Convert(TSource value, Type targetType, object parameter, CultureInfo culture);

        public abstract TSource ConvertBack(TTarget value, Type targetType, object parameter, CultureInfo culture);

        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(To<TSource>(value), targetType, parameter, culture);
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConvertBack(To<TTarget>(value), targetType, parameter, culture);
        }

        static T To<T>(object value)
        {
            if (value is T typed)
            {
                return typed;
            }

            if (value == null || !(value is IConvertible))
            {
                return default(T);
            }

            return (T)System.Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}
