using EntityFramework.Exceptions.Common;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Data.SqlClient;

namespace Presentation.Utility;

/// <summary>
/// Answers 409 Conflict when the action fails on one of the error numbers its
/// DuplicateTimeConflictAttribute names. On PostgreSQL the unique violation arrives as
/// UniqueConstraintException, which stands for SQL Server's 2601 and 2627.
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
public sealed class HandleDuplicateTimeConflictExceptionAttribute : ExceptionFilterAttribute
{
    public override void OnException(ExceptionContext context)
    {
        var numbers = context.ActionDescriptor.EndpointMetadata
            .OfType<DuplicateTimeConflictAttribute>()
            .Select(a => a.SqlErrorNumber)
            .ToHashSet();
        if (numbers.Count == 0)
            return;

        for (var exception = context.Exception; exception != null; exception = exception.InnerException)
        {
            var conflict = exception switch
            {
                SqlException sql => numbers.Contains(sql.Number),
                UniqueConstraintException => numbers.Contains(2601) || numbers.Contains(2627),
                _ => false
            };
            if (!conflict)
                continue;

            context.Result = new ConflictObjectResult(new ProblemDetails
            {
                Status = StatusCodes.Status409Conflict,
                Title = "The time overlaps an existing entry."
            });
            context.ExceptionHandled = true;
            return;
        }
    }
}
