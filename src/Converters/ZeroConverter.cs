using System;
using System.Globalization;
using System.Windows.Data;

namespace TeltaLix.Converters
{
    /// <summary>Convert zero to one of two values, which XAML sets.</summary>
    public abstract class ZeroConverter<T> : IValueConverter
    {
        /// <summary>Value for a number equal to 0.</summary>
        public T Zero { get; set; }

        /// <summary>Value for anything else.</summary>
        public T NotZero { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && System.Convert.ToDouble(value, culture) == 0D ? Zero : NotZero;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
