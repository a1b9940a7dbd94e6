/*
 * Small numeric helpers: a null-or-zero check for nullable ints and a tolerance comparison for
 * nullable doubles.
 */
namespace Application.Extensions;

public static class MathExtensions
{
    extension(int? number)
    {
        public bool IsNullOrZero()
        {
            return number == null || number == 0;
        }
    }

    public static bool AreEqual(double? a, double? b, double precision)
    {
        if (a.HasValue && b.HasValue)
        {
            return Math.Abs(a.Value - b.Value) < precision;
        }
        else
        {
            // Two nulls count as equal; a null against any value does not.
            return !a.HasValue && !b.HasValue;
        }
    }
}
