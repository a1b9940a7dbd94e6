/*
 * Parameterless query whose response wraps its data as an untyped object.
 */
using MediatR;

namespace Application.Commands.ApplicationUsers;

public sealed record GetPracownicyDataQuery : IRequest<GetPracownicyDataResponse>;

public sealed record GetPracownicyDataResponse(object Data);
