/*
 * Wraps a PESEL string as a value object, with implicit conversions both to and from string.
 */
using Domain.Abstractions;

namespace Domain.ValueObjects;
public sealed record Pesel : ValueObject<string>
{
    public Pesel(string Value) : base(Value)
    {

    }

    public static implicit operator Pesel(string value) => new(value);
    public static implicit operator string(Pesel pesel) => pesel.Value;
}
