/*
 * Print template for an application: a name of up to 256 characters, an HTML body, role and group
 * id lists that start empty, and a flag for adding acceptance info.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace Domain;

public class ApplicationPrint : Domain.Abstractions.BaseEntity
{
    public int ApplicationId { get; set; }
    public Application Application { get; set; }

    [MaxLength(256)]
    public string Name { get; set; }
    public string PrintHtml { get; set; }
    public List<int> RoleIds { get; set; } = new List<int>();
    public List<int> GroupIds { get; set; } = new List<int>();
    public bool AddAcceptanceInfo { get; set; }
}
