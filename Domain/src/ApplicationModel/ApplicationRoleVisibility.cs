using Domain.Enums;

namespace Domain.ApplicationModel;

/// <summary>
/// Gives a role a visibility of the given Type on one application.
/// </summary>
public class ApplicationRoleVisibility
{
    public int ApplicationId { get; set; }
    public Application Application { get; set; }

    public int ApplicationRoleId { get; set; }
    public ApplicationRole ApplicationRole { get; set; }

    public ApplicationVisibilityType Type { get; set; }
}
