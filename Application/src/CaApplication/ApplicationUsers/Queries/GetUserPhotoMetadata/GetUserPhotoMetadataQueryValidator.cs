/*
 * Rejects a photo metadata query whose UserId is empty, with the message "UserId is required".
 */
using FluentValidation;

namespace Application.CaApplication.ApplicationUsers.Queries.GetUserPhotoMetadata;

public class GetUserPhotoMetadataQueryValidator : AbstractValidator<GetUserPhotoMetadataQuery>
{
    public GetUserPhotoMetadataQueryValidator()
    {
        RuleFor(x => x.UserId).NotEmpty().WithMessage("UserId is required");
    }
}
