/*
 * Requires a non-empty directory name of at most 50 characters. Each custom message covers only
 * the rule just before it, so NotNull keeps its default text.
 */
using FluentValidation;

namespace Application.CaApplication.FileManagerDirectoryConfigurations.Commands.CreateFileManagerDirectory;

public class CreateFileManagerDirectoryCommandValidator : AbstractValidator<CreateFileManagerDirectoryCommand>
{
    public CreateFileManagerDirectoryCommandValidator()
    {
        RuleFor(x => x.Name)
            .NotNull()
            .NotEmpty()
            .WithMessage("Name must not be null or empty");

        RuleFor(x => x.Name)
            .MaximumLength(50)
            .WithMessage("Name must not exceed 50 characters");
    }
}
