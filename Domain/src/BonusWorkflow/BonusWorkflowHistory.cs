/*
 * Records one workflow transition: who performed it, the from and to levels, an optional comment
 * of up to 255 characters, and a creation time from the local clock.
 */
using System.ComponentModel.DataAnnotations;

namespace Domain.BonusWorkflow;

public sealed class BonusWorkflowHistory
{
    public int Id { get; set; }

    public int BonusWorkflowDataUserApplicationId { get; set; }

    public BonusWorkflowData BonusWorkflowData { get; set; } = null!;

    public BonusWorkflowLevel FromLevel { get; set; }

    public BonusWorkflowLevel ToLevel { get; set; }

    [Required]
    public string PerformedByUserId { get; set; } = null!;

    public ApplicationUser PerformedByUser { get; set; } = null!;

    public DateTime CreatedAt { get; set; } = DateTime.Now;

    [StringLength(255)]
    public string? Comment { get; set; }
}
