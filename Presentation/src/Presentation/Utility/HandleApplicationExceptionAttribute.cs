/*
 * Turns exceptions thrown by an action into ProblemDetails responses through an exception filter,
 * which can be placed on a controller class or on a single action. Each recognized exception type
 * gets its own result. Guard and not-found errors put the exception message into the title, while
 * the forbidden case uses a fixed title.
 */
using Application.CaApplication.Common.Exceptions;
using Application.Core.Solid.Guards.Exceptions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Presentation.Utility;

/// <summary>
/// Answers the refusals the Application part throws: ValidationException with 400 and its errors,
/// ForbiddenAccessException and GuardAccessException with 403, NotFoundException with 404.
/// Other exceptions pass on.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
public sealed class HandleApplicationExceptionAttribute : ExceptionFilterAttribute
{
    public override void OnException(ExceptionContext context)
    {
        context.Result = context.Exception switch
        {
            ValidationException validation => new BadRequestObjectResult(new ValidationProblemDetails(validation.Errors)),
            ForbiddenAccessException => new ObjectResult(new ProblemDetails { Status = StatusCodes.Status403Forbidden, Title = "Forbidden" }),
            GuardAccessException guard => new ObjectResult(new ProblemDetails { Status = StatusCodes.Status403Forbidden, Title = guard.Message }),
            NotFoundException notFound => new NotFoundObjectResult(new ProblemDetails { Status = StatusCodes.Status404NotFound, Title = notFound.Message }),
            _ => null
        };
        // An exception that matches no case leaves Result null, so ExceptionHandled stays false
        // and the exception keeps travelling through the rest of the pipeline.
        context.ExceptionHandled = context.Result != null;
    }
}
