/*
 * For IntegriumOfferSyncApi, rejects a create command whose BaseUrl is null, empty or whitespace,
 * with the message "BaseUrl cannot be empty". Other types pass with any BaseUrl.
 */
using Domain.Enums;
using FluentValidation;

namespace Application.CaApplication.WorkTimeImportConfiguration.Commands.CreateWorkTimeImportConfiguration;

public sealed class CreateWorkTimeImportConfigurationCommandValidator : AbstractValidator<CreateWorkTimeImportConfigurationCommand>
{
    public CreateWorkTimeImportConfigurationCommandValidator()
    {
        RuleFor(x => x.BaseUrl)
            .NotEmpty()
            .When(x => x.Type == WorkTimeImportType.IntegriumOfferSyncApi)
            .WithMessage("BaseUrl cannot be empty");
    }
}
