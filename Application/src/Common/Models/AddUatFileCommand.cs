using MediatR;
using Microsoft.AspNetCore.Http;

namespace Application.Common.Models;

/// <summary>Another declaration (UAT) file added beside those a request already has.</summary>
public sealed record AddUatFileCommand(IFormFile File) : IRequest
{
    public int UserApplicationId { get; init; }
}
