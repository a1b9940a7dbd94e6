/*
 * External source systems; the only member has value 0.
 */
namespace Domain.Enums;

public enum ExternalSourceSystem
{
    VDeskDelegation,
}
