using System;
using System.Globalization;
using System.Windows.Data;

namespace TeltaLix.Converters
{
    /// <summary>Convert null to one of two values, which XAML sets.</summary>
    public abstract class NullConverter<T> : IValueConverter
    {
        /// <summary>Value for null.</summary>
        public T Null { get; set; }

        /// <summary>Value for anything else.</summary>
        public T NotNull { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null ? Null : NotNull;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
