/*
 * Carries overtime export settings for a user application: an optional order and eight HR
 * component element references, split by period, collected hours and amounts to pay.
 */
using Domain.ComplexTypes;

namespace Application.CaWebAPI.Resources;

public class UserApplicationOvertimeExportConfigurationDto
{
    /// <summary>
    /// Nullable, so a missing order stays null instead of becoming zero.
    /// </summary>
    public int? Order { get; set; }
    public HrComponentElementParent Period100 { get; set; }
    public HrComponentElementParent Period50 { get; set; }
    public HrComponentElementParent CollectedOwnerMonth { get; set; }
    public HrComponentElementParent CollectedManagerMonth { get; set; }
    public HrComponentElementParent Collected50 { get; set; }
    public HrComponentElementParent Collected100 { get; set; }
    public HrComponentElementParent ToPay50 { get; set; }
    public HrComponentElementParent ToPay100 { get; set; }
}
