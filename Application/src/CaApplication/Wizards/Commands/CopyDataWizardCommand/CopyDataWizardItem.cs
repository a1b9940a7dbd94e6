/*
 * Groups the selected sub-items of the copy wizard under one ExportWizardDataType.
 */
using Application.CaApplication.Wizards.Queries.ExportWizardData;

namespace Application.CaApplication.Wizards.Commands.CopyDataWizardCommand;

public class CopyDataWizardItem
{
    public ExportWizardDataType Type { get; set; }
    /// <summary>
    /// Starts as an empty list, so it is not null unless assigned null.
    /// </summary>
    public List<CopyDataWizardSubItem> Items { get; set; } = [];
}
