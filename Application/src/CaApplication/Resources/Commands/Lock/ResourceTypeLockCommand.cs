/*
 * Carries a ResourceLockModel as the only payload of a command for the messaging pipeline.
 */
using Application.CaApplication.Resources.DTO;

using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.Resources.Commands.Lock;

public sealed record ResourceTypeLockCommand(ResourceLockModel Model) : ICommand;
