using System.Windows;

namespace TeltaLix.Converters
{
    /// <summary>Convert null to visibility.</summary>
    /// <seealso cref="NullConverter" />
    public class NullToVisibilityConverter: NullConverter<Visibility>
    {
        /// <summary>
        /// All mapping values come from the base class; nothing is supplied here.
        /// </summary>
        public NullToVisibilityConverter()
        {
        }
    }
}
