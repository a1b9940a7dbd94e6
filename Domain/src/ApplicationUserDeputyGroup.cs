/*
 * Join entity that links one deputy assignment to one group it covers.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Domain;

public class ApplicationUserDeputyGroup
{
    public int ApplicationUserDeputyId { get; set; }
    public ApplicationUserDeputy? Deputy { get; set; }

    public int GroupId { get; set; }
    public Group? Group { get; set; }
}
