/*
 * Rejects zero or negative directory ids; for example, Id 0 or -3 fails with the message given.
 */
using FluentValidation;

namespace Application.CaApplication.FileManagerDirectoryConfigurations.Commands.DeleteFileManagerDirectory;

public class DeleteFileManagerDirectoryCommandValidator : AbstractValidator<DeleteFileManagerDirectoryCommand>
{
    public DeleteFileManagerDirectoryCommandValidator()
    {
        RuleFor(x => x.Id)
            .GreaterThan(0)
            .WithMessage("Id must be greater than 0");
    }
}
