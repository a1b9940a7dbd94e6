/*
 * Init-only record holding a role name and an integer order, with record value equality.
 */
using Domain;

namespace Application.Applications.Duplication;

public record ApplicationAcceptanceDelegationWorkTimeRolePathDuplicate
{
    public string RoleName { get; init; }
    public int Order { get; init; }
}
