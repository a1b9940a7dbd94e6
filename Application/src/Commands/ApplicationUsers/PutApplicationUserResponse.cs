/*
 * Empty class serving as PutPracownikCommand's response type.
 */
namespace Application.Commands.ApplicationUsers;

public sealed class PutApplicationUserResponse
{
}
