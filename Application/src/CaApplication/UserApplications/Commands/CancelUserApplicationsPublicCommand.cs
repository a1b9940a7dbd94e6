/*
 * Immutable command record whose only payload is a list of integer ids.
 */
using System.Collections.Generic;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.UserApplications.Commands;

public record CancelUserApplicationsPublicCommand(List<int> Ids) : ICommand;
