/*
 * Carries one uploaded file plus the ids and slot order that tell the upload handler where to
 * store it for a user application.
 */
using Microsoft.AspNetCore.Http;
using MediatR;

namespace Application.CaApplication.UserApplicationHrValueAttachments.Commands.UploadUserApplicationHrValueAttachment;

public class UploadUserApplicationHrValueAttachmentCommand : IRequest
{
    public IFormFile File { get; set; } = null!;
    public int Order { get; set; }
    public int AttachmentDefinitionId { get; set; }
    public int UserApplicationId { get; set; }
    public int HrComponentModelId { get; set; }
    /// <summary>
    /// The handler treats 0 here the same as no parent.
    /// </summary>
    public int? HrComponentModelParentId { get; set; }
}
