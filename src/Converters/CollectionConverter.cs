using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;

namespace TeltaLix.Converters
{
    /// <summary>Convert collection to one of two values.</summary>
    public abstract class CollectionConverter<T> : IValueConverter
    {
        private readonly T _notEmptyValue;
        private readonly T _emptyValue;

        /// <summary>
        /// A collection with at least one item gives the first value; null or an empty one the
        /// second.
        /// </summary>
        protected CollectionConverter(T notEmptyValue, T emptyValue)
        {
            _notEmptyValue = notEmptyValue;
            _emptyValue = emptyValue;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is IEnumerable collection && collection.GetEnumerator().MoveNext() ? _notEmptyValue : _emptyValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
