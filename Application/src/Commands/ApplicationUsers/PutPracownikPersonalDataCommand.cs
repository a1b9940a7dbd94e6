/*
 * Parameterless MediatR command answered with a PutApplicationUserPesonalData.
 */
using MediatR;

namespace Application.Commands.ApplicationUsers;

public sealed record PutPracownikPersonalDataCommand : IRequest<PutApplicationUserPesonalData>;
