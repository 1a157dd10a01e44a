/*
 * Passes 1 and 0 to BooleanConverter as its two double results.
 */
namespace TeltaLix.Converters
{
    /// <summary>Convert boolean to double.</summary>
    public sealed class BooleanToDoubleConverter: BooleanConverter<double>
    {
        public BooleanToDoubleConverter() : base(1D, 0D)
        {
        }
    }
}
