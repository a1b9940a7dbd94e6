/*
 * When binding or validation has left errors, this builds a 400 response that lists each failing
 * field and sets it as the result, so the action does not run. Valid requests pass through
 * untouched.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Application.Core.Validation;
using System.Linq;

namespace Application.Core.Attributes;

public class ValidateModelStateFilter : ActionFilterAttribute
{
    public override void OnActionExecuting(ActionExecutingContext context)
    {
        if (!context.ModelState.IsValid)
        {
            // Entries with no errors are dropped. A field with two messages yields one
            // ValidationError whose Error is, for example, "Required; Too long".
            var validationErrors = context.ModelState
                .Where(ms => ms.Value.Errors.Count > 0)
                .Select(ms =>
                {
                    var fieldName = ms.Key; // property name
                    var errors = string.Join("; ", ms.Value.Errors.Select(e => e.ErrorMessage));
                    return new ValidationError
                    {
                        Field = fieldName,
                        Error = errors
                    };
                })
                .ToList();

            var response = new ValidationErrorResponse
            {
                Message = "Validation failed",
                Errors = validationErrors
            };

            context.Result = new BadRequestObjectResult(response);
        }

        base.OnActionExecuting(context);
    }
}
