/*
 * Extends the resource view model with per-field visibility settings, paired with the nine Hide
 * flags it inherits. For each value from Supplier to TechnicalCondition it adds a ShowToOwner flag
 * and a nullable PermittedRoleId.
 */
namespace Application.CaApplication.Resources.DTO;

public class ResourceViewModelQueryResult : ResourceViewModel
{
    public bool ShowSupplierToOwner { get; set; }
    /// <summary>
    /// Nullable, so a field may name no permitted role at all.
    /// </summary>
    public int? SupplierPermittedRoleId { get; set; }

    public bool ShowPurchaseDateToOwner { get; set; }
    public int? PurchaseDatePermittedRoleId { get; set; }

    public bool ShowPurchaseDocumentNumberToOwner { get; set; }
    public int? PurchaseDocumentNumberPermittedRoleId { get; set; }

    public bool ShowInitialValueToOwner { get; set; }
    public int? InitialValuePermittedRoleId { get; set; }

    public bool ShowAmortizationMethodToOwner { get; set; }
    public int? AmortizationMethodPermittedRoleId { get; set; }

    public bool ShowAnnualAmortizationRateToOwner { get; set; }
    public int? AnnualAmortizationRatePermittedRoleId { get; set; }

    public bool ShowNetBookValueToOwner { get; set; }
    public int? NetBookValuePermittedRoleId { get; set; }

    public bool ShowEstimatedEndOfUseToOwner { get; set; }
    public int? EstimatedEndOfUsePermittedRoleId { get; set; }

    public bool ShowTechnicalConditionToOwner { get; set; }
    public int? TechnicalConditionPermittedRoleId { get; set; }
}
