/*
 * Passes Visible and Collapsed to CollectionConverter as its two Visibility results.
 */
using System.Windows;

namespace TeltaLix.Converters
{
    /// <summary>Convert collection to visibility.</summary>
    public sealed class CollectionToVisibilityConverter : CollectionConverter<Visibility>
    {
        public CollectionToVisibilityConverter() : base(Visibility.Visible, Visibility.Collapsed)
        {
        }
    }
}
