/*
 * Passes Visible and Collapsed to BooleanConverter as its two Visibility results; Collapsed also
 * frees the element's layout space.
 */
using System.Windows;

namespace TeltaLix.Converters
{
    /// <summary>Convert boolean to visibility.</summary>
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    public sealed class BooleanToVisibilityConverter: BooleanConverter<Visibility>
    {
        public BooleanToVisibilityConverter() : base(Visibility.Visible, Visibility.Collapsed)
        {
        }
    }
}
