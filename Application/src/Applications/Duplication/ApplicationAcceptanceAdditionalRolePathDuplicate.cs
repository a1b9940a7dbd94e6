/*
 * Init-only record pairing a role name with an integer order; compared by value.
 */
using Domain;

namespace Application.Applications.Duplication;

public record ApplicationAcceptanceAdditionalRolePathDuplicate
{
    public string RoleName { get; init; }
    public int Order { get; init; }
}
