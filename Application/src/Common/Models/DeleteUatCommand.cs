/*
 * Removes a request's UAT files named exactly FileName; UserApplicationId picks the request.
 */
using MediatR;

namespace Application.Common.Models;

public sealed record DeleteUatCommand(string FileName) : IRequest
{
    public int UserApplicationId { get; init; }
}
