using System.Windows;

namespace TeltaLix.Converters
{
    /// <summary>Convert zero to visibility.</summary>
    /// <seealso cref="ZeroConverter" />
    public class ZeroToVisibilityConverter: ZeroConverter<Visibility>
    {
        /// <summary>
        /// All mapping values come from the base class; nothing is supplied here.
        /// </summary>
        public ZeroToVisibilityConverter()
        {
        }
    }
}
