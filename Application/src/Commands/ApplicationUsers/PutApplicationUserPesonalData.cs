/*
 * Empty class serving as PutPracownikPersonalDataCommand's response type.
 */
namespace Application.Commands.ApplicationUsers;

public sealed class PutApplicationUserPesonalData
{
}
