using Microsoft.AspNetCore.Authorization;

namespace Presentation.Common;

/// <summary>
/// Requires the policy of the given access right, like [Authorize(Policy = ...)].
/// </summary>
[AttributeUsage(AttributeTargets.Method | AttributeTargets.Class, AllowMultiple = true)]
public sealed class AuthorizeActionsAttribute(string accessRight) : AuthorizeAttribute(accessRight);
