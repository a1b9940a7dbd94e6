/*
 * Rejects an update unless Id is positive and Name is non-empty and at most 50 characters, each
 * rule reporting its own message.
 */
using FluentValidation;

namespace Application.CaApplication.FileManagerDirectoryConfigurations.Commands.UpdateFileManagerDirectory;

public class UpdateFileManagerDirectoryCommandValidator : AbstractValidator<UpdateFileManagerDirectoryCommand>
{
    public UpdateFileManagerDirectoryCommandValidator()
    {
        RuleFor(x => x.Id).GreaterThan(0).WithMessage("Id must be greater than 0");
        RuleFor(x => x.Name).NotEmpty().WithMessage("Name must not be empty");
        RuleFor(x => x.Name).MaximumLength(50).WithMessage("Name must not exceed 50 characters");
    }
}
