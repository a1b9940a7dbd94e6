/*
 * One selected entry, identified by Id, with the ids of its child entries.
 */
namespace Application.CaApplication.Wizards.Commands.CopyDataWizardCommand;

public class CopyDataWizardSubItem
{
    public int Id { get; set; }
    public List<int> ChildrenIds { get; set; } = [];
}
