/*
 * Maps each of the six listed WorkTimeTicketType members to a fixed label string. Any other value,
 * such as an undefined integer cast to the enum, throws ArgumentOutOfRangeException.
 */
using Domain.Enums;

namespace Application.CaDomain.Common.Extensions;

public static class WorkTimeTicketTypeExtensions
{
    public static string WorkTimeTicketTypeToI18N(this WorkTimeTicketType type) =>
        type switch
        {
            WorkTimeTicketType.Entrance => "Entrance",
            WorkTimeTicketType.Exit => "Exit",
            WorkTimeTicketType.Break => "Przerwa",
            WorkTimeTicketType.BusinessExit => "Wyjście służbowe",
            WorkTimeTicketType.PrivateExit => "Wyjście prywatne",
            WorkTimeTicketType.SpecialExit => "Wyjście specjalne",
            _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
        };
}
