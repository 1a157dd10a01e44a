using System.Windows;

namespace TeltaLix.Converters
{
    /// <summary>Convert Singular to visibility.</summary>
    /// <seealso cref="SingularConverter" />
    public class SingularToVisibilityConverter: SingularConverter<Visibility>
    {
        /// <summary>
        /// All mapping values come from the base class; nothing is supplied here.
        /// </summary>
        public SingularToVisibilityConverter()
        {
        }
    }
}
