/*
 * Join entity that gives a group a visibility type on an application, identified by ApplicationId
 * and GroupId.
 */
using Domain.Enums;

namespace Domain;

public class ApplicationGroupVisibility
{
    public Application Application { get; set; }
    public int ApplicationId { get; set; }

    public Group Group { get; set; }
    public int GroupId { get; set; }

    public ApplicationVisibilityType Type { get; set; }
}
