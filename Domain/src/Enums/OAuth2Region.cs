/*
 * OAuth2 regions: Mailing 0, Azure 1.
 */
namespace Domain.Enums;

public enum OAuth2Region
{
    Mailing,
    Azure,
}
