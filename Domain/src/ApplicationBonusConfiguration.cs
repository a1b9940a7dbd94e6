/*
 * Holds bonus-related settings for a single application type, keyed by ApplicationId, including an
 * optional external acceptance system URL and two HR element references.
 */
using Domain.ComplexTypes;

namespace Domain;

public sealed class ApplicationBonusConfiguration
{
    public int ApplicationId { get; set; }
    
    public Application Application { get; set; }
    
    public bool AllowBonusAcceptanceFinalizationByHr { get; set; }
    
    public string? ExternalUrlForBonusAcceptanceSystem { get; set; }
    
    /// <summary>
    /// Starts as an element-parent pair built from default values, so it is never null on a new
    /// instance.
    /// </summary>
    public HrComponentElementParent MaxEngagementHrElement { get; set; } = new (default, default);
    
    public HrComponentElementParent AcceptedBonusAmountHrElement { get; set; } = new(default, default);
}
