/*
 * Rejects a photo query whose UserId is empty, reporting "UserId is required".
 */
using FluentValidation;

namespace Application.CaApplication.ApplicationUsers.Queries.GetUserPhotoAndDisplayName;

public class GetUserPhotoQueryValidator : AbstractValidator<GetUserPhotoQuery>
{
    public GetUserPhotoQueryValidator()
    {
        RuleFor(x => x.UserId).NotEmpty().WithMessage("UserId is required");
    }
}
