/*
 * Runs every FluentValidation validator registered for the request type before the handler. When
 * any rule fails, it stops the request with the project's own ValidationException instead of
 * FluentValidation's.
 */
using FluentValidation;
using MediatR;
using ValidationException = Application.CaApplication.Common.Exceptions.ValidationException;

namespace Application.CaApplication.Common.Behaviours;

public class ValidationBehaviour<TRequest, TResponse> : IPipelineBehavior<TRequest, TResponse> where TRequest : notnull
{
    private readonly IEnumerable<IValidator<TRequest>> _validators;

    public ValidationBehaviour(IEnumerable<IValidator<TRequest>> validators)
    {
        _validators = validators;
    }

    public async Task<TResponse> Handle(TRequest request, RequestHandlerDelegate<TResponse> next, CancellationToken cancellationToken)
    {
        // With no validators registered, the request passes straight to the handler.
        if (_validators.Any())
        {
            var context = new ValidationContext<TRequest>(request);

            // All validators share one context and run concurrently; every failure is collected
            // rather than stopping at the first.
            var validationResults = await Task.WhenAll(
                _validators.Select(v => v.ValidateAsync(context, cancellationToken)));

            var failures = validationResults
                .Where(r => r.Errors.Any())
                .SelectMany(r => r.Errors)
                .ToList();

            // The handler never runs when at least one failure exists, and the exception carries
            // all of them.
            if (failures.Any())
                throw new ValidationException(failures);
        }

        return await next();
    }
}
