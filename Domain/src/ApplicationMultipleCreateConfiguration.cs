/*
 * Links two applications. ForeignKey attributes bind ApplicationRef to ApplicationRefId and
 * Application to ApplicationId, because both navigations have the same type.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Domain;

public class ApplicationMultipleCreateConfiguration
{
    public int Id { get; set; }

    public int ApplicationRefId { get; set; }
    [ForeignKey(nameof(ApplicationRefId))]
    public Application ApplicationRef { get; set; }

    public int ApplicationId { get; set; }
    [ForeignKey(nameof(ApplicationId))]
    public Application Application { get; set; }
}
