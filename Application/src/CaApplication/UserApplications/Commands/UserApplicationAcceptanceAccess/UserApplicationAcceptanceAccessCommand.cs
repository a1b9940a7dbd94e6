/*
 * Command type with no data; its only member is an empty constructor.
 */
using MediatR;

namespace Application.CaApplication.UserApplications.Commands.UserApplicationAcceptanceAccess
{
    public class UserApplicationAcceptanceAccessCommand
    {
        public UserApplicationAcceptanceAccessCommand()
        {
        }
    }
}
