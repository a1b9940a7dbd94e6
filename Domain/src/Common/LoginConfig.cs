/*
 * Login name formats from nDOTsurname at 0 to initialsAndBirthDateDDMM at 14. Unlike EmailConfig,
 * it has no EMPTY member.
 */
namespace Domain.Common;

public enum LoginConfig
{
    nDOTsurname,
    name,
    nameDOTsurname,
    namesurname,
    nsurname,
    sDOTname,
    surname,
    surnameDOTname,
    surnamename,
    sname,
    EmailPhoneNumber,
    nsurname4Pesel,
    iminazwi,
    surnamen,
    initialsAndBirthDateDDMM
}
