/*
 * Command naming an HR component model, with an optional public API export flag and child ids that
 * default to null when omitted.
 */
using Domain.Common;
using Domain.TempAbstractions.Messaging;

namespace Application.CaApplication.HrComponentModelExportConfigurations.Commands;

public sealed record PutHrComponentModelExportConfigurationCommand(
    int HrComponentModelId,
    bool? AllowExportPublicApi = null,
    IEnumerable<int>? ChildrenIds = null)
    : ICommand
{
}
