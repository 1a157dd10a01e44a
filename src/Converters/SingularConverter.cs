using System;
using System.Globalization;
using System.Windows.Data;

namespace TeltaLix.Converters
{
    /// <summary>Convert singular to one of two values, which XAML sets.</summary>
    public abstract class SingularConverter<T> : IValueConverter
    {
        /// <summary>Value for a number equal to 1.</summary>
        public T Singular { get; set; }

        /// <summary>Value for anything else.</summary>
        public T NotSingular { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && System.Convert.ToDouble(value, culture) == 1D ? Singular : NotSingular;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
