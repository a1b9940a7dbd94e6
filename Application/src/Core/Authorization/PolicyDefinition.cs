/*
 * Pairs a policy name with its authorization requirements, which are null when none are given.
 */
using Microsoft.AspNetCore.Authorization;

namespace Application.Core.Authorization;
public record PolicyDefinition(string Name, IAuthorizationRequirement[]? Requirements = null);
