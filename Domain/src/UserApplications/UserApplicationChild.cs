/*
 * Join entity that links one user application as parent to another as child, each by its id.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Domain.UserApplications;
public class UserApplicationChild
{
    public int ParentId { get; set; }

    [ForeignKey(nameof(ParentId))]
    public UserApplication Parent { get; set; }

    public int ChildId { get; set; }

    [ForeignKey(nameof(ChildId))]
    public UserApplication Child { get; set; }
}
