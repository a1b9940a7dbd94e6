/*
 * Records one deputy assignment for a user within a Start–End window, optionally tied to an
 * application and limited to groups.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Domain;

public class ApplicationUserDeputy
{
    public int Id { get; set; }

    [Required]
    public string UserId { get; set; }

    public ApplicationUser? User { get; set; }
    public int? ApplicationId { get; set; }
    public UserApplication? Application { get; set; }

    public ApplicationUserCompany? UserCompany { get; set; }
    public bool FromErp { get; set; }
    public DateTime Start { get; set; }
    public DateTime End { get; set; }
    public DateTime? CreatedDate { get; set; }
    public bool HideHrData { get; set; }

    public ApplicationUserDeputy()
    {
        // CreatedDate defaults to local time at construction; when Entity Framework loads a row,
        // the stored value replaces it.
        CreatedDate = DateTime.Now;
    }

    public ICollection<ApplicationUserDeputyGroup> Groups { get; set; } = [];
}
