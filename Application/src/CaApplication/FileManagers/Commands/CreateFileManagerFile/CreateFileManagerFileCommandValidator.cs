/*
 * Requires Path, CreatedBy, FileName and UserId to be non-empty, and Size to be greater than zero,
 * before a file-creation command is handled.
 */
using FluentValidation;

namespace Application.CaApplication.FileManagers.Commands.CreateFileManagerFile;

public class CreateFileManagerFileCommandValidator : AbstractValidator<CreateFileManagerFileCommand>
{
    public CreateFileManagerFileCommandValidator()
    {
        RuleFor(x => x.Path).NotEmpty();
        RuleFor(x => x.CreatedBy).NotEmpty();
        RuleFor(x => x.FileName).NotEmpty();
        RuleFor(x => x.UserId).NotEmpty();
        RuleFor(x => x.Size).GreaterThan(0);
    }
}
