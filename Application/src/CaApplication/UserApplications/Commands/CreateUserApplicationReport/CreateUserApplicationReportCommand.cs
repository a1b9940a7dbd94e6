using MediatR;
using Microsoft.AspNetCore.Http;

namespace Application.CaApplication.UserApplications.Commands.CreateUserApplicationReport;

/// <summary>
/// Adds a report file to an application as its attachment.
/// </summary>
public record CreateUserApplicationReportCommand(int UserApplicationId, CreateUserApplicationReportFormData FormData) : IRequest
{
    public IFormFile File { get; init; }
}
