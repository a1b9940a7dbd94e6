/*
 * Three nested shapes make up one export result: each item has a header and a type and holds named
 * entries, and each entry holds its own list of named children.
 */
namespace Application.CaApplication.Wizards.Queries.ExportWizardData;

public class ExportWizardDataItem
{
    public string? Header { get; set; }
    public ExportWizardDataType Type { get; set; }
    public List<ExportWizardDataGroupedListItem> Items { get; set; } = [];
}

public class ExportWizardDataGroupedListItem
{
    public int Id { get; set; }
    public string Name { get; set; } = null!;
    /// <summary>
    /// Starts as an empty list, so a new entry never has null children.
    /// </summary>
    public List<ExportWizardDataGroupedListSubItem> Children { get; set; } = [];
}

public class ExportWizardDataGroupedListSubItem
{
    public int Id { get; set; }
    public string Name { get; set; } = null!;
}
