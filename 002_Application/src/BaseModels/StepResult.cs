using Microsoft.AspNetCore.Mvc;

namespace Application.BaseModels;

/// <summary>
/// Outcome of a request step: a null <see cref="HttpResult"/> means success with <see cref="Value"/>;
/// any other result is what the controller returns as is.
/// </summary>
public sealed class StepResult<T>
{
    public IActionResult? HttpResult { get; init; }
    public T Value { get; init; }
}
