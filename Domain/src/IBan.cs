/*
 * String value object with implicit conversions both ways; converting a null IBan to string throws
 * NullReferenceException.
 */
using Domain.Abstractions;

namespace Domain;

public sealed record IBan(string Value) : ValueObject<string>(Value)
{
    public static implicit operator IBan(string value) => new(value);

    public static implicit operator string(IBan iban) => iban.Value;
}
