using System.ComponentModel.DataAnnotations;

namespace Application.Core.Helpers.Validators;

/// <summary>
/// An optional phone number: digits with spaces, dashes, brackets and a leading plus, 7 to 15
/// digits in all. An empty value passes.
/// </summary>
public class PhoneNumberValidator : ValidationAttribute
{
    public override bool IsValid(object? value)
    {
        if (value is null)
            return true;

        if (value is not string s)
            return false;

        if (s.Length == 0)
            return true;

        var body = s.StartsWith('+') ? s[1..] : s;
        if (!body.All(c => char.IsAsciiDigit(c) || c is ' ' or '-' or '(' or ')'))
            return false;

        var digits = body.Count(char.IsAsciiDigit);
        return digits is >= 7 and <= 15;
    }
}
