/*
 * Wraps a millisecond count as a comparable, parsable value that converts to local or UTC dates
 * and to ticks. The constructor alone sets the range tag: in-range counts are tagged Unix, and
 * out-of-range ones are tagged DateTime unless Unix was requested, which throws. Arithmetic
 * operators, implicit conversions, FromTicks and both parse paths all build through that
 * constructor, so their results are tagged the same way. Formatting, comparison and the
 * IConvertible members delegate to the underlying long.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Text.Json.Serialization;
using Domain.Helpers;
using System.Collections.Generic;
using System.ComponentModel;
using System.Numerics;

namespace Domain.Common;

[JsonConverter(typeof(UnixTimestampJsonConverter))]
[TypeConverter(typeof(UnixTimestampTypeConverter))]
public readonly struct UnixTimestamp : IConvertible, IMinMaxValue<UnixTimestamp>, IParsable<UnixTimestamp>, IComparable, IComparable<UnixTimestamp>, IEquatable<UnixTimestamp>
{
    /// <summary>
    /// Inclusive upper bound of the range tagged Unix; the lower bound is 0, and TryParse checks
    /// the same bounds.
    /// </summary>
    const long UnixMax = 253402300799999;
    readonly long value;
    /// <summary>
    /// Follows from value: every constructed or default instance is Unix when value is within [0,
    /// UnixMax] and DateTime otherwise, so equality in effect compares value alone.
    /// </summary>
    readonly RangeType type;
    public UnixTimestamp(long timestamp, RangeType? type = null)
    {
        // Starts from the requested tag, defaulting to DateTime, so the out-of-range branch below
        // can tell whether Unix was asked for.
        this.type = type ?? RangeType.DateTime;
        if(timestamp is < 0 or > UnixMax)
        {
            // Only an explicit Unix request makes an out-of-range value an error; otherwise the
            // value is kept and tagged DateTime, so new UnixTimestamp(-1).Type is DateTime.
            if (Type is RangeType.Unix)
                throw new ArgumentOutOfRangeException(
                    nameof(timestamp),
                    $"Milliseconds value must be between 0 and {UnixMax} but passed value is \"{timestamp}\"");
        }
        else
        {
            // In-range values are tagged Unix even when DateTime was requested, so new
            // UnixTimestamp(5, RangeType.DateTime).Type is Unix.
            this.type = RangeType.Unix;
        }
        this.value = timestamp;
    }

    /// <summary>
    /// Integer division truncates toward zero, so 15,000 ticks becomes 1 ms and any sub-millisecond
    /// part is lost.
    /// </summary>
    public static UnixTimestamp FromTicks(long timestampTicks)
        => new UnixTimestamp(timestampTicks / TimeSpan.TicksPerMillisecond);

    public enum RangeType
    {
        Unix,
        DateTime,
    }

    /// <summary>
    /// MinValue and Zero are equal, and both equal default(UnixTimestamp).
    /// </summary>
    public static UnixTimestamp MinValue => new UnixTimestamp(0);
    public static UnixTimestamp MaxValue => new UnixTimestamp(UnixMax);
    public static UnixTimestamp One => new UnixTimestamp(1);
    public static UnixTimestamp Zero => new UnixTimestamp(0);

    public long Value => value;
    public RangeType Type => type;

    /// <summary>
    /// Converts through UTC to the server's local time zone, so the result depends on the machine;
    /// AsUtc gives a zone-independent value.
    /// </summary>
    public DateTime ToDateTime()
        => DateTimeOffset.FromUnixTimeMilliseconds(Value).LocalDateTime;

    /// <summary>
    /// Takes the local calendar date, so one timestamp can give different dates on servers in
    /// different zones.
    /// </summary>
    public DateOnly ToDateOnly()
        => DateOnly.FromDateTime(DateTimeOffset.FromUnixTimeMilliseconds(Value).LocalDateTime);

    /// <summary>
    /// 1 ms gives 10,000 ticks, the inverse of FromTicks apart from its truncation.
    /// </summary>
    public long ToTicks()
        => Value * TimeSpan.TicksPerMillisecond;

    /// <summary>
    /// Any long converts without a cast and without throwing here, because no Unix tag is
    /// requested; out-of-range values come out DateTime-tagged.
    /// </summary>
    public static implicit operator UnixTimestamp(long milliseconds)
        => new UnixTimestamp(milliseconds);
    
    public static implicit operator UnixTimestamp?(long? milliseconds)
        => milliseconds is null ? null : (UnixTimestamp)milliseconds.Value;

    public static implicit operator long(UnixTimestamp milliseconds)
        => milliseconds.Value;

    public static implicit operator long?(UnixTimestamp? milliseconds)
        => milliseconds?.Value;


    /// <summary>
    /// The sum passes through the constructor, as do the other arithmetic results, so MinValue -
    /// One gives -1 tagged DateTime instead of throwing.
    /// </summary>
    public static UnixTimestamp operator +(UnixTimestamp a, UnixTimestamp b)
        => new UnixTimestamp(a.Value + b.Value);

    public static UnixTimestamp operator -(UnixTimestamp a, UnixTimestamp b)
        => new UnixTimestamp(a.Value - b.Value);

    public static UnixTimestamp operator *(UnixTimestamp a, long multiplier)
        => new UnixTimestamp(a.Value * multiplier);

    public static UnixTimestamp operator /(UnixTimestamp a, long divisor)
        => new UnixTimestamp(a.Value / divisor);
    
    /// <summary>
    /// The long remainder is converted back through the implicit operator, so it is tagged in the
    /// same way.
    /// </summary>
    public static UnixTimestamp operator %(UnixTimestamp left, UnixTimestamp right)
        => left.Value % right.Value;

    public static bool operator <(UnixTimestamp left, UnixTimestamp right)
        => left.Value < right.Value;

    public static bool operator >(UnixTimestamp left, UnixTimestamp right)
        => left.Value > right.Value;

    public static bool operator <=(UnixTimestamp left, UnixTimestamp right)
        => left.Value <= right.Value;

    public static bool operator >=(UnixTimestamp left, UnixTimestamp right)
        => left.Value >= right.Value;

    public string ToString(string? format, IFormatProvider? formatProvider)
        => Value.ToString(format, formatProvider);

    public int CompareTo(UnixTimestamp other)
        => Value.CompareTo(other.Value);

    /// <summary>
    /// Arguments that are not a UnixTimestamp go to long.CompareTo(object), which returns 1 for
    /// null and throws ArgumentException for anything other than a boxed long.
    /// </summary>
    public int CompareTo(object? obj)
        => obj is UnixTimestamp other ? CompareTo(other) : Value.CompareTo(obj);

    public override string ToString()
        => Value.ToString();

    public TypeCode GetTypeCode()
        => Value.GetTypeCode();

    public bool ToBoolean(IFormatProvider? provider)
        => ((IConvertible)Value).ToBoolean(provider);

    public byte ToByte(IFormatProvider? provider)
        => ((IConvertible)Value).ToByte(provider);

    public char ToChar(IFormatProvider? provider)
        => ((IConvertible)Value).ToChar(provider);

    /// <summary>
    /// Unlike the parameterless ToDateTime, this IConvertible member uses long's own conversion and
    /// does not read the value as Unix milliseconds.
    /// </summary>
    public DateTime ToDateTime(IFormatProvider? provider)
        => ((IConvertible)Value).ToDateTime(provider);

    public decimal ToDecimal(IFormatProvider? provider)
        => ((IConvertible)Value).ToDecimal(provider);

    public double ToDouble(IFormatProvider? provider)
        => ((IConvertible)Value).ToDouble(provider);

    public short ToInt16(IFormatProvider? provider)
        => ((IConvertible)Value).ToInt16(provider);

    public int ToInt32(IFormatProvider? provider)
        => ((IConvertible)Value).ToInt32(provider);

    public long ToInt64(IFormatProvider? provider)
        => ((IConvertible)Value).ToInt64(provider);

    public sbyte ToSByte(IFormatProvider? provider)
        => ((IConvertible)Value).ToSByte(provider);

    public float ToSingle(IFormatProvider? provider)
        => ((IConvertible)Value).ToSingle(provider);

    public string ToString(IFormatProvider? provider)
        => Value.ToString(provider);

    public object ToType(Type conversionType, IFormatProvider? provider)
        => ((IConvertible)Value).ToType(conversionType, provider);

    public ushort ToUInt16(IFormatProvider? provider)
        => ((IConvertible)Value).ToUInt16(provider);

    public uint ToUInt32(IFormatProvider? provider)
        => ((IConvertible)Value).ToUInt32(provider);
    
    public ulong ToUInt64(IFormatProvider? provider)
        => ((IConvertible)Value).ToUInt64(provider);

    /// <summary>
    /// Accepts any long that long.Parse reads, including out-of-range values, which come out
    /// DateTime-tagged; malformed text throws from long.Parse.
    /// </summary>
    public static UnixTimestamp Parse(string s, IFormatProvider? provider)
        => new UnixTimestamp(long.Parse(s, provider));

    public static bool TryParse([NotNullWhen(true)] string? s, IFormatProvider? provider, out UnixTimestamp result)
    {
        // Unlike Parse, this rejects values outside [0, UnixMax], so a successful result is always
        // Unix-tagged.
        if (long.TryParse(s, provider, out long ret) && ret is >= 0 and <= UnixMax)
        {
            result = new UnixTimestamp(ret);
            return true;
        }

        // On failure the result is default, which equals Zero, so only the return value tells a
        // failure apart from a parsed "0".
        result = default;
        return false;
    }

    public static bool TryParse([NotNullWhen(true)] string? s, out UnixTimestamp result)
    {
        if (long.TryParse(s, out long ret) && ret is >= 0 and <= UnixMax)
        {
            result = new UnixTimestamp(ret);
            return true;
        }

        result = default;
        return false;
    }

    private bool PrintMembers(StringBuilder builder)
    {
        builder.Append("Value = ");
        builder.Append(Value.ToString());
        builder.Append(", Type = ");
        builder.Append(Type.ToString());
        return true;
    }

    public static bool operator !=(UnixTimestamp left, UnixTimestamp right)
        => !(left == right);

    public static bool operator ==(UnixTimestamp left, UnixTimestamp right)
        => left.Equals(right);

    /// <summary>
    /// Both fields feed the hash just as they feed Equals, so equal instances hash alike.
    /// </summary>
    public override int GetHashCode()
        => EqualityComparer<long>.Default.GetHashCode(value) * -1521134295 + 
           EqualityComparer<RangeType>.Default.GetHashCode(type);

    public override bool Equals(object? obj)
        => obj is UnixTimestamp timestamp && Equals(timestamp);

    public bool Equals(UnixTimestamp other)
        => EqualityComparer<long>.Default.Equals(value, other.value) && 
           EqualityComparer<RangeType>.Default.Equals(type, other.type);

    /// <summary>
    /// The timestamp as a UTC date and time, independent of the server's time zone.
    /// </summary>
    public DateTime AsUtc => DateTimeOffset.FromUnixTimeMilliseconds(Value).UtcDateTime;
}
