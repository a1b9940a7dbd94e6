/*
 * Defines an empty command that, when handled, returns a RefreshAdLoginsReportResource.
 */
using Domain.Common;
using Domain.TempAbstractions.Messaging;
using Application.Controllers.Resources;

namespace Application.CaApplication.ApplicationUsers.Commands.RefreshAdLogins;

public sealed record RefreshAdLoginsCommand : ICommand<RefreshAdLoginsReportResource>;
