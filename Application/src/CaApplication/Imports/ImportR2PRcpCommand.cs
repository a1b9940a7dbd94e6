/*
 * Carries an HTTP path and a company id as a messaging command.
 */
using System;

using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Imports;

public sealed record ImportR2PRcpCommand(
    string HttpPath,
    Guid CompanyId
) : ICommand;
