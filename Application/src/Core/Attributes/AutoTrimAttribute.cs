/*
 * Before an action runs, this trims string arguments by replacing them in the argument dictionary.
 * Every other non-null class-typed argument is passed to TrimAllStringsInObject, which works on
 * the object itself.
 */
using Application.Extensions;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Application.Core.Attributes;

public class AutoTrimAttribute : ActionFilterAttribute
{
    public override void OnActionExecuting(ActionExecutingContext context)
    {
        foreach (var argument in context.ActionArguments)
        {
            if (argument.Value is string stringValue)
            {
                // Null and empty strings are left unchanged.
                if (!string.IsNullOrEmpty(stringValue))
                    context.ActionArguments[argument.Key] = stringValue.Trim();
            }
            else if (argument.Value != null)
            {
                var type = argument.Value.GetType();
                // Structs and other value types are skipped.
                if (type.IsClass)
                    argument.Value.TrimAllStringsInObject(type);
            }
        }
    }
}
