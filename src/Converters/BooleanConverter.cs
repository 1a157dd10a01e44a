using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace TeltaLix.Converters
{
    /// <summary>Convert boolean to one of two values.</summary>
    public abstract class BooleanConverter<T> : IValueConverter
    {
        private readonly T _trueValue;
        private readonly T _falseValue;

        /// <summary>
        /// A true bool gives the first value, anything else the second.
        /// </summary>
        protected BooleanConverter(T trueValue, T falseValue)
        {
            _trueValue = trueValue;
            _falseValue = falseValue;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool b && b ? _trueValue : _falseValue;
        }

        /// <summary>
        /// True for a value equal to the first value, false otherwise.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is T t && EqualityComparer<T>.Default.Equals(t, _trueValue);
        }
    }
}
