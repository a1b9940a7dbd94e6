/*
 * Wraps one ApplicationResource in an immutable, value-compared record that is marked as an
 * ICommand.
 */
using Application.Controllers.Resources;
using Domain.Common;
using MediatR;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Applications.Commands;

public sealed record UpdateApplicationCommand(ApplicationResource ApplicationResource) : ICommand;
