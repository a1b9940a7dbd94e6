/*
 * Immutable record pairing a string user ID with a company Guid.
 */
using System;

namespace Application.Abstractions;

public sealed record QrLoginCodeEntry(string UserId, Guid CompanyId);
