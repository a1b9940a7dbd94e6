/*
 * Extension method that builds a new PublicApplicationResponse, setting only Id, Name, Description
 * and TimeRequired from an ApplicationBase.
 */
using Domain;

namespace Application.Controllers.ViewModels;

public static class PublicApplicationResponseMapper
{
    public static PublicApplicationResponse MapToPublicApplicationResponse(this ApplicationBase source) => new()
    {
        Id = source.Id,
        Name = source.Name,
        Description = source.Description,
        TimeRequired = source.TimeRequired
    };
}
