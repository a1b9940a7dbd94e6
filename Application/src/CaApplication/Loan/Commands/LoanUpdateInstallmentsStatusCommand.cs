/*
 * Defines a command with no data that is exposed as one shared instance. The private constructor
 * stops other code from creating new ones, and the type also carries the ISkipLoggingBehaviour
 * marker.
 */
using Application.Abstractions;
using Application.CaApplication.Common.Interfaces;
using Application.Core.Container;
using Application.Core.Solid.Cache;
using Domain.Common;
using Domain;
using Domain.TempAbstractions.Messaging;
using MediatR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Application.CaApplication.Loan.Commands;

public sealed record LoanUpdateInstallmentsStatusCommand : ICommand, ISkipLoggingBehaviour
{
    private LoanUpdateInstallmentsStatusCommand()
    {
    }

    private static readonly LoanUpdateInstallmentsStatusCommand DefaultInstance = new();
    /// <summary>
    /// Instance and DefaultInstance refer to the same object, which is created once when the type
    /// is initialized.
    /// </summary>
    public static readonly LoanUpdateInstallmentsStatusCommand Instance = DefaultInstance;
}
