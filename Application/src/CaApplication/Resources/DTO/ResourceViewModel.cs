/*
 * Carries one resource's details as plain data with no behaviour. Each optional value from
 * Supplier to TechnicalCondition sits beside its own Hide flag, and related records arrive as
 * collections of other view models.
 */
namespace Application.CaApplication.Resources.DTO;

using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Domain;
using Domain.Enums;

public class ResourceViewModel
{
    /// <summary>
    /// Init-only, so the identifier is fixed once the object is built.
    /// </summary>
    public int Id { get; init; }

    /// <summary>
    /// null! only silences nullable warnings; the string stays null until whoever builds the model
    /// assigns it.
    /// </summary>
    public string Name { get; set; } = null!;

    public string GroupName { get; set; } = null!;

    public string Details { get; set; } = null!;

    public int Quantity { get; set; }

    public string UniquePhysicalId { get; set; } = null!;

    public bool Irreclaimable { get; set; }

    public bool AllowAddingNewResources { get; set; }

    public string? BaseImage { get; set; }

    public int? BaseImageId { get; set; }

    public bool IsLocked { get; set; }

    public string? Supplier { get; set; }
    public bool HideSupplier { get; set; }

    public DateTime? PurchaseDate { get; set; }
    public bool HidePurchaseDate { get; set; }

    public string? PurchaseDocumentNumber { get; set; }
    public bool HidePurchaseDocumentNumber { get; set; }

    public decimal? InitialValue { get; set; }
    public bool HideInitialValue { get; set; }

    public ResourceAmortizationMethod? AmortizationMethod { get; set; }
    public bool HideAmortizationMethod { get; set; }

    public decimal? AnnualAmortizationRate { get; set; }
    public bool HideAnnualAmortizationRate { get; set; }

    public decimal? NetBookValue { get; set; }
    public bool HideNetBookValue { get; set; }

    public DateTime? EstimatedEndOfUse { get; set; }
    public bool HideEstimatedEndOfUse { get; set; }

    public ResourceTechnicalCondition? TechnicalCondition { get; set; }
    public bool HideTechnicalCondition { get; set; }

    /// <summary>
    /// These collections start empty rather than null, so they can be enumerated without a null
    /// check unless someone assigns null.
    /// </summary>
    public IEnumerable<AdditionalFieldValueViewModel> AdditionalResourceFieldValues { get; set; } = [];
    public IEnumerable<ResourceTransferViewModel> Transfers { get; set; } = [];
    public IEnumerable<string> Images { get; set; } = [];

    public Guid CompanyId { get; set; }

    public string? TypeName { get; set; }

    /// <summary>
    /// System.Text.Json leaves this property out of serialized output, while the string TypeName
    /// above is written.
    /// </summary>
    [JsonIgnore]
    public ResourceType? Type { get; set; }

    /// <summary>
    /// Handover records of the resource, limited to one owner when the query names one.
    /// </summary>
    public IEnumerable<ResourceUserViewModel> UserResources { get; set; } = [];

    /// <summary>
    /// Unlike the IEnumerable collections above, this is a List that starts empty, so items can be
    /// appended after construction.
    /// </summary>
    public List<AdditionalFieldValueViewModel> TransferredAdditionalValues { get; set; } = [];
}
