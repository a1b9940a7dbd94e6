using System.ComponentModel.DataAnnotations;
using FluentValidation;

namespace Presentation;

/// <summary>
/// Runs the FluentValidation validator registered for the parameter's type, when there is one,
/// as part of model validation; its failures make the model state invalid.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
public sealed class ValidateAttribute : ValidationAttribute
{
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        if (value == null)
            return ValidationResult.Success;

        var validatorType = typeof(IValidator<>).MakeGenericType(value.GetType());
        if (validationContext.GetService(validatorType) is not IValidator validator)
            return ValidationResult.Success;

        var result = validator.Validate(new ValidationContext<object>(value));
        return result.IsValid
            ? ValidationResult.Success
            : new ValidationResult(string.Join(" ", result.Errors.Select(e => e.ErrorMessage)));
    }
}
