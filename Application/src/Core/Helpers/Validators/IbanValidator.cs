using System.Numerics;
using FluentValidation;

namespace Application.Core.Helpers.Validators;

/// <summary>
/// An IBAN (spaces allowed) whose check digits hold (mod 97 = 1); a bare 26-digit Polish account
/// number is read as a PL IBAN.
/// </summary>
public class IbanValidator : AbstractValidator<string>
{
    public IbanValidator()
    {
        RuleFor(iban => iban).Must(IsValidIban).WithMessage("Invalid IBAN number");
    }

    private static bool IsValidIban(string iban)
    {
        if (string.IsNullOrWhiteSpace(iban))
            return false;

        var value = new string(iban.Where(c => !char.IsWhiteSpace(c)).ToArray()).ToUpperInvariant();
        if (value.Length == 26 && value.All(char.IsAsciiDigit))
            value = "PL" + value;

        if (value.Length < 15 || value.Length > 34 || !value.All(char.IsAsciiLetterOrDigit)
            || !char.IsAsciiLetter(value[0]) || !char.IsAsciiLetter(value[1]) || !char.IsAsciiDigit(value[2]) || !char.IsAsciiDigit(value[3]))
            return false;

        var rearranged = value[4..] + value[..4];
        var digits = string.Concat(rearranged.Select(c => char.IsAsciiDigit(c) ? c.ToString() : (c - 'A' + 10).ToString()));
        return BigInteger.Parse(digits) % 97 == 1;
    }
}
