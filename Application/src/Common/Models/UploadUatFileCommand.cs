using MediatR;
using Microsoft.AspNetCore.Http;

namespace Application.Common.Models;

/// <summary>Declaration (UAT) file uploaded for a request; answers the stored file's id.</summary>
public sealed record UploadUatFileCommand(IFormFile File) : IRequest<int>
{
    public int UserApplicationId { get; init; }
}
