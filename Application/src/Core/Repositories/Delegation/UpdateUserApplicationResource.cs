/*
 * Declares a class without members, so instances carry no data.
 */
namespace Application.Core.Repositories.Delegation;

public class UpdateUserApplicationResource
{
}
