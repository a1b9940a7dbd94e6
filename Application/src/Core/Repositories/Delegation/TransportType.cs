/*
 * Declares an enum without any named members; its default value is zero.
 */
namespace Application.Core.Repositories.Delegation;

public enum TransportType
{
}
