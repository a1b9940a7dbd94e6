/*
 * E-mail name formats, with EMPTY as the zero value.
 */
namespace Domain.Common;

public enum EmailConfig
{
    EMPTY,
    nDOTsurname,
    name,
    nameDOTsurname,
    namesurname,
    nsurname,
    sDOTname,
    surname,
    surnameDOTname,
    surnamename,
    sname
}
