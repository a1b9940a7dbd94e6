/*
 * Parses a fraction from text, either as two integers around a slash or as a decimal number. The
 * sign is moved into the numerator, and both parts are divided by their greatest common divisor.
 * Invalid text and a zero denominator throw FractionException. BigInteger parts mean integer
 * fractions of any size are read without overflow.
 */
using System.Globalization;
using System.Numerics;

namespace Domain.Helpers.Zalterio;

/// <summary>
/// A fraction kept in lowest terms, read from text such as "3/4", "-6/8" or "0.75".
/// </summary>
public class Fraction
{
    public BigInteger Numerator { get; }
    public BigInteger Denominator { get; }

    public Fraction(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
            throw new FractionException("Empty fraction text");

        text = text.Trim();
        BigInteger numerator, denominator;
        var slash = text.IndexOf('/');
        if (slash >= 0)
        {
            // NumberStyles.Integer with the invariant culture accepts an optional sign and digits
            // only. "3 / 4" works because each side is trimmed.
            if (!BigInteger.TryParse(text[..slash].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out numerator) ||
                !BigInteger.TryParse(text[(slash + 1)..].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out denominator))
                throw new FractionException($"Invalid fraction \"{text}\"");
        }
        else
        {
            if (!decimal.TryParse(text.NumberStringCommaToDot(), NumberStyles.Number, CultureInfo.InvariantCulture, out var value))
                throw new FractionException($"Invalid fraction \"{text}\"");
            // Dividing by one written with 28 decimal places drops trailing zeros, so "0.750" gets
            // scale 2. It then becomes 75/100, which reduces to 3/4.
            var scale = (value / 1.0000000000000000000000000000m).Scale;
            denominator = BigInteger.Pow(10, scale);
            numerator = new BigInteger(value * (decimal)denominator);
        }

        if (denominator.IsZero)
            throw new FractionException("Denominator cannot be zero");
        // Keeps the denominator positive: "3/-4" becomes -3/4.
        if (denominator.Sign < 0)
        {
            numerator = -numerator;
            denominator = -denominator;
        }

        // GreatestCommonDivisor is never negative, so the sign stays in the numerator. For "-6/8"
        // it is 2, giving -3/4, and "0/5" becomes 0/1.
        var gcd = BigInteger.GreatestCommonDivisor(numerator, denominator);
        if (!gcd.IsZero && !gcd.IsOne)
        {
            numerator /= gcd;
            denominator /= gcd;
        }
        Numerator = numerator;
        Denominator = denominator;
    }

    /// <summary>
    /// Whole numbers print without a denominator, so 4/1 prints as "4".
    /// </summary>
    public override string ToString() => Denominator.IsOne ? Numerator.ToString() : $"{Numerator}/{Denominator}";
}
