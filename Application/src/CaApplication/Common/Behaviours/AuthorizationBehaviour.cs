/*
 * A MediatR pipeline step that checks the caller against the attributes on the request type before
 * the handler runs. It gathers the required permission names from both attribute kinds, rejects
 * callers with no user id, and demands every required permission unless the caller is an admin.
 */
using System.Reflection;
using Application.Abstractions;
using Application.CaApplication.Common.Exceptions;
using Application.CaApplication.Common.Security;
using MediatR;
using Microsoft.AspNetCore.Authorization;

namespace Application.CaApplication.Common.Behaviours;

/// <summary>
/// A request marked [Authorize] needs a signed-in caller, who holds the named policy's permission
/// where one is named; one marked [PermissionGuard] needs the named permission.
/// </summary>
public class AuthorizationBehaviour<TRequest, TResponse> : IPipelineBehavior<TRequest, TResponse> where TRequest : notnull
{
    private readonly ICurrentUserService _currentUserService;

    public AuthorizationBehaviour(ICurrentUserService currentUserService)
    {
        _currentUserService = currentUserService;
    }

    public async Task<TResponse> Handle(TRequest request, RequestHandlerDelegate<TResponse> next, CancellationToken cancellationToken)
    {
        // Attributes with a blank policy add nothing here; for example, an [Authorize] with policy
        // X plus a [PermissionGuard] naming Y gives the list [X, Y].
        var required = request.GetType().GetCustomAttributes<AuthorizeAttribute>()
            .Where(a => !string.IsNullOrWhiteSpace(a.Policy))
            .Select(a => a.Policy!)
            .Concat(request.GetType().GetCustomAttributes<PermissionGuardAttribute>().Select(g => g.PermissionQueryName))
            .ToList();

        // A bare [Authorize] leaves the list empty but still marks the request, so it gets the
        // sign-in check and no permission check.
        var marked = required.Count > 0 || request.GetType().GetCustomAttributes<AuthorizeAttribute>().Any();
        if (!marked)
            return await next();

        if (string.IsNullOrEmpty(_currentUserService.UserId))
            throw new UnauthorizedAccessException();

        // Admins skip the permission check, though they still need a user id; everyone else must
        // hold every listed name, not just one.
        if (required.Count > 0 && !_currentUserService.IsAdmin)
        {
            var permissions = _currentUserService.GetUserPermissions().ToHashSet();
            if (required.Any(p => !permissions.Contains(p)))
                throw new ForbiddenAccessException();
        }

        return await next();
    }
}
