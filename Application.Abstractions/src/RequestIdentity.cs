using System;

namespace Application.Abstractions;

/// <summary>
/// The company and user of the current request, returned together by ICurrentUserService.
/// </summary>
public sealed record RequestIdentity(Guid CompanyId, string UserId);
