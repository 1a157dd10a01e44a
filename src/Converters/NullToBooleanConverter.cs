namespace TeltaLix.Converters
{
    /// <summary>Convert null to boolean.</summary>
    /// <seealso cref="NullConverter" />
    public class NullToBooleanConverter : NullConverter<bool>
    {
        /// <summary>
        /// All mapping values come from the base class; nothing is supplied here.
        /// </summary>
        public NullToBooleanConverter()
        {
        }
    }
}
