/*
 * Response body with a general message and per-field validation errors; the error list starts
 * empty.
 */
using System.Collections.Generic;

namespace Application.Core.Validation;

public class ValidationErrorResponse
{
    public string Message { get; set; }

    public List<ValidationError> Errors { get; set; } = new List<ValidationError>();
}
