/*
 * Turns a user's name and contact data into a login by a chosen pattern, then attaches the login
 * domain. Names are first reduced to lowercase letters and digits. The pattern then joins whole
 * parts or their leading letters, optionally with a dot.
 */
using Domain.Common;
using Domain.Helpers;

namespace Application.CaApplication.ApplicationUsers;

/// <summary>
/// Builds a user's AD login from the company's login pattern and login domain.
/// </summary>
public static class CompanyService
{
    /// <summary>
    /// Returns null when the pattern yields nothing. The domain goes after an '@' when aligned
    /// right, else before a '\'. Throws ArgumentNullException("birthDate") when the birth-date
    /// pattern meets a missing birth date.
    /// </summary>
    public static string? GenerateDomain(LoginConfig config, string? firstName, string? lastName, string? email,
        string? phoneNumber, string? pesel, DateTime birthDate, string? loginDomain, bool alignRight)
    {
        // Clean strips diacritics, lowercases the text and keeps only letters and digits. For
        // example "Ab-C 1" becomes "abc1", and null becomes an empty string.
        var name = Clean(firstName);
        var surname = Clean(lastName);
        // n and s hold at most one character each, and they are empty when the cleaned name is
        // empty.
        var n = First(name, 1);
        var s = First(surname, 1);

        var login = config switch
        {
            LoginConfig.nDOTsurname => $"{n}.{surname}",
            LoginConfig.name => name,
            LoginConfig.nameDOTsurname => $"{name}.{surname}",
            LoginConfig.namesurname => name + surname,
            LoginConfig.nsurname => n + surname,
            LoginConfig.sDOTname => $"{s}.{name}",
            LoginConfig.surname => surname,
            LoginConfig.surnameDOTname => $"{surname}.{name}",
            LoginConfig.surnamename => surname + name,
            LoginConfig.sname => s + name,
            LoginConfig.EmailPhoneNumber => string.IsNullOrWhiteSpace(email) ? phoneNumber?.Trim() : email.Trim(),
            LoginConfig.nsurname4Pesel => n + surname + Last(pesel?.Trim() ?? string.Empty, 4),
            LoginConfig.iminazwi => First(name, 3) + First(surname, 5),
            LoginConfig.surnamen => surname + n,
            LoginConfig.initialsAndBirthDateDDMM => birthDate == default
                ? throw new ArgumentNullException(nameof(birthDate))
                : n + s + birthDate.ToString("ddMM"),
            _ => null
        };

        // A lone "." is what the dotted patterns produce when both parts are empty, so it counts
        // as no login. A login with only one empty side, such as "abc.", still passes.
        if (string.IsNullOrWhiteSpace(login) || login == ".")
            return null;
        if (string.IsNullOrWhiteSpace(loginDomain))
            return login;
        // The domain is trimmed but the login is not. Login "jdoe" with domain " corp " gives
        // "jdoe@corp" when aligned right and "corp\jdoe" otherwise.
        return alignRight ? $"{login}@{loginDomain.Trim()}" : $"{loginDomain.Trim()}\\{login}";
    }

    private static string Clean(string? value) =>
        new string((value ?? string.Empty).RemoveDiacritics().ToLowerInvariant().Where(char.IsLetterOrDigit).ToArray());

    /// <summary>
    /// First and Last return the whole string when it is no longer than the requested length, so
    /// short inputs never throw.
    /// </summary>
    private static string First(string value, int length) => value.Length <= length ? value : value[..length];

    private static string Last(string value, int length) => value.Length <= length ? value : value[^length..];
}
