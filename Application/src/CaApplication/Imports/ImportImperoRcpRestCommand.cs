/*
 * Defines an immutable import command that carries a company id, base URL, login and password;
 * Audience and ConfigurationId may be omitted and then default to null.
 */
using System;
using Application.CaApplication.Common.Interfaces;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Imports;

public sealed record ImportImperoRcpRestCommand(
    Guid CompanyId,
    string BaseUrl,
    string Login,
    string Password,
    bool AllowEmptyEntrance,
    string? Audience = null,
    int? ConfigurationId = null
) : ICommand, ISecureLoggingBehaviour;
