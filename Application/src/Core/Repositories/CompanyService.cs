using Application.Controllers.Resources;
using AutoMapper;
using Domain;
using Domain.Common;
using Domain.Helpers;

namespace Application.Core.Repositories;

/// <summary>
/// Company-wide rules for generated logins, domain logins and e-mails, and the grouping of HR
/// components.
/// </summary>
public class CompanyService
{
    private readonly IMapper _mapper;

    public CompanyService(IMapper mapper)
    {
        _mapper = mapper;
    }

    /// <summary>
    /// Every component is returned; a component that has attributes carries them in Attributes,
    /// in their Lp order, each with the component as its parent.
    /// </summary>
    public ICollection<HrComponentModelResource> GetGroupedHrComponentsFromAllHrComponents(ICollection<HrComponentModel> components)
    {
        var byId = components.ToDictionary(c => c.Id);
        var result = new List<HrComponentModelResource>();
        foreach (var component in components)
        {
            var resource = _mapper.Map<HrComponentModelResource>(component);
            foreach (var link in component.Attributes.OrderBy(c => c.Lp))
            {
                var attribute = link.Attribute ?? byId.GetValueOrDefault(link.AttributeId);
                if (attribute is null)
                    continue;

                var attributeResource = _mapper.Map<HrComponentModelResource>(attribute);
                attributeResource.ParentId = component.Id;
                resource.Attributes.Add(attributeResource);
            }
            result.Add(resource);
        }
        return result;
    }

    /// <summary>
    /// The login built from the names as config says, between loginPrefix and loginSufix.
    /// Names lose their blanks and Polish letters and are lower-cased.
    /// </summary>
    public static string GenerateUserName(LoginConfig config, string firstName, string lastName, string email, string phoneNumber,
        string pesel, string loginPrefix, string loginSufix, DateTime? birthDate)
    {
        return loginPrefix + BuildLogin(config, firstName, lastName, email, phoneNumber, pesel, birthDate) + loginSufix;
    }

    /// <summary>
    /// The domain login: DOMAIN\login, or login@domain when alignRight; the bare login when no
    /// domain is set. initialsAndBirthDateDDMM throws ArgumentNullException (birthDate) when the
    /// birth date is missing.
    /// </summary>
    public static string GenerateDomain(LoginConfig config, string firstName, string lastName, string email, string phoneNumber,
        string pesel, DateTime? birthDate, string loginDomain, bool alignRight)
    {
        var login = BuildLogin(config, firstName, lastName, email, phoneNumber, pesel, birthDate);
        if (string.IsNullOrWhiteSpace(login))
            return null;

        if (string.IsNullOrWhiteSpace(loginDomain))
            return login;

        var domain = loginDomain.Trim();
        return alignRight ? $"{login}@{domain}" : $"{domain}\\{login}";
    }

    /// <summary>
    /// The e-mail built from the names as config says, at domain; null for EMPTY or when the
    /// company has no domain.
    /// </summary>
    public static string GenerateEmail(EmailConfig config, string domain, string firstName, string lastName)
    {
        if (config == EmailConfig.EMPTY || string.IsNullOrWhiteSpace(domain))
            return null;

        var name = Clean(firstName);
        var surname = Clean(lastName);
        var local = config switch
        {
            EmailConfig.nDOTsurname => $"{First(name)}.{surname}",
            EmailConfig.name => name,
            EmailConfig.nameDOTsurname => $"{name}.{surname}",
            EmailConfig.namesurname => name + surname,
            EmailConfig.nsurname => First(name) + surname,
            EmailConfig.sDOTname => $"{First(surname)}.{name}",
            EmailConfig.surname => surname,
            EmailConfig.surnameDOTname => $"{surname}.{name}",
            EmailConfig.surnamename => surname + name,
            EmailConfig.sname => First(surname) + name,
            _ => null
        };
        if (string.IsNullOrEmpty(local))
            return null;

        return $"{local}@{domain.Trim().TrimStart('@')}";
    }

    private static string BuildLogin(LoginConfig config, string firstName, string lastName, string email, string phoneNumber,
        string pesel, DateTime? birthDate)
    {
        var name = Clean(firstName);
        var surname = Clean(lastName);
        switch (config)
        {
            case LoginConfig.nDOTsurname: return $"{First(name)}.{surname}";
            case LoginConfig.name: return name;
            case LoginConfig.nameDOTsurname: return $"{name}.{surname}";
            case LoginConfig.namesurname: return name + surname;
            case LoginConfig.nsurname: return First(name) + surname;
            case LoginConfig.sDOTname: return $"{First(surname)}.{name}";
            case LoginConfig.surname: return surname;
            case LoginConfig.surnameDOTname: return $"{surname}.{name}";
            case LoginConfig.surnamename: return surname + name;
            case LoginConfig.sname: return First(surname) + name;
            case LoginConfig.EmailPhoneNumber:
                return !string.IsNullOrWhiteSpace(email) ? email.ReplaceWhitespace("") : phoneNumber?.ReplaceWhitespace("");
            case LoginConfig.nsurname4Pesel:
                // The last four digits of the PESEL follow the nsurname login.
                var digits = pesel?.Trim() ?? "";
                return First(name) + surname + (digits.Length > 4 ? digits[^4..] : digits);
            case LoginConfig.iminazwi:
                return Left(name, 3) + Left(surname, 5);
            case LoginConfig.surnamen:
                return surname + First(name);
            case LoginConfig.initialsAndBirthDateDDMM:
                if (birthDate is null || birthDate.Value.Year < 1900)
                    throw new ArgumentNullException(nameof(birthDate));
                return First(name) + First(surname) + birthDate.Value.ToString("ddMM");
            default:
                return null;
        }
    }

    private static string Clean(string value) =>
        (value ?? "").ReplaceWhitespace("").RemoveDiacritics().ToLowerInvariant();

    private static string First(string value) => Left(value, 1);

    private static string Left(string value, int length) => value.Length > length ? value[..length] : value;
}
