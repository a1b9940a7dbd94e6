/*
 * Builds a flat history record from a Resource at the moment of an operation. Create picks one of
 * two builders by operation type. Both copy the same stock and valuation fields, and the transfer
 * builder also records transferor, owner, the summed user quantity and the return date. Additional
 * field values are stored as JSON keyed by field name and read back as name-only DTOs. Both
 * builders read resource.Type.Name, Type.Group and each value's Field, so those navigations must
 * be loaded before Create is called.
 */
using Domain.Dto;
using Domain.Enums;
using Microsoft.EntityFrameworkCore;
using System.Text.Json;

namespace Domain;

/// <summary>
/// Snapshot of a resource taken at the time of an operation. Names and values are copied, not
/// linked, so the history stays the same after later edits or deletion.
/// </summary>
public sealed class ResourceLog : Abstractions.BaseEntity
{
    /// <summary>
    /// Instances come only from the two builders below or from Entity Framework materialisation;
    /// the builders' object initializers satisfy the required members.
    /// </summary>
    private ResourceLog()
    { }

    /// <summary>
    /// Every required member below must be set in each object initializer, and both builders set
    /// all of them.
    /// </summary>
    public required ResourceOperationType OperationType { get; init; }
    public required DateTime OperationDate { get; init; }
    public required Guid CompanyId { get; init; }

    public required string ResourceName { get; init; }
    /// <summary>
    /// Required but nullable: the builders copy Type.Group?.Name, which is null when the resource
    /// type has no group.
    /// </summary>
    public required string? ResourceGroupName { get; init; }

    public string? ResourceDetails { get; init; }
    /// <summary>
    /// Stock quantity of the resource after the operation, not the amount moved. The moved or held
    /// amount goes into UserQuantity.
    /// </summary>
    public required int Quantity { get; init; }
    /// <summary>
    /// JSON object mapping each additional field name to its value, produced by
    /// Resource.GetAdditionalValuesJsonComposite; for example a single value "Red" for field
    /// "Color" is stored as {"Color":"Red"}.
    /// </summary>
    public string? AdditionalValuesComposite { get; init; }
    public string? UniquePhysicalId { get; init; }

    public ApplicationUser Creator { get; init; }
    public string CreatorId { get; init; }

    public ApplicationUser Transferor { get; init; }
    public string? TransferorId { get; init; }

    public ApplicationUser Owner { get; init; }
    public string? OwnerId { get; init; }
    /// <summary>
    /// Set only by the transfer builder from userResourceSum; logs built by CreateResourceLog leave
    /// it at 0.
    /// </summary>
    public int UserQuantity { get; init; }

    public Company Company { get; init; }
    /// <summary>
    /// Copied from the UserResource in transfer logs only; null for all other operation types.
    /// </summary>
    public DateTime? ReturnDate { get; init; }

    public string? Supplier { get; init; }
    public DateTime? PurchaseDate { get; init; }
    public string? PurchaseDocumentNumber { get; init; }

    [Precision(18, 2)]
    public decimal? InitialValue { get; init; }
    public ResourceAmortizationMethod? AmortizationMethod { get; init; }

    [Precision(5, 2)]
    public Abstractions.Percentage? AnnualAmortizationRate { get; init; }

    [Precision(18, 2)]
    public decimal? NetBookValue { get; init; }
    public DateTime? EstimatedEndOfUse { get; init; }
    public ResourceTechnicalCondition? TechnicalCondition { get; init; }
    /// <summary>
    /// Filled only by CreateResourceLog; the transfer builder does not copy it, so transfer logs
    /// keep it null even when the resource has a reason stored.
    /// </summary>
    public ResourceWithdrawalReason? WithdrawalReason { get; init; }

    /// <summary>
    /// Throws if AdditionalValuesComposite is null, because Deserialize does not accept a null
    /// string.
    /// </summary>
    public Dictionary<string, string> GetAdditionalValuesDictionary() =>
        JsonSerializer.Deserialize<Dictionary<string, string>>(AdditionalValuesComposite);

    /// <summary>
    /// Rebuilds DTOs with only name and value set, so SetFields can match them to fields by name
    /// alone.
    /// </summary>
    public IEnumerable<AdditionalResourceValueDto> GetAdditionalResourceFieldValues()
    {
        // Because the method uses yield, the JSON is parsed only when enumeration starts, so a
        // null composite throws on the first MoveNext rather than at the call.
        foreach (var item in GetAdditionalValuesDictionary())
            yield return new AdditionalResourceValueDto(default, item.Key, item.Value, default);
    }

    /// <summary>
    /// Transfer operations require both userResource and userResourceSum; the other operations
    /// ignore them. Any operation type not listed throws.
    /// </summary>
    public static ResourceLog Create(
        ResourceOperationType operationType,
        Resource resource,
        UserResource userResource = default,
        int? userResourceSum = default) => operationType switch
        {
            ResourceOperationType.Create => CreateResourceLog(operationType, resource),
            ResourceOperationType.Add => CreateResourceLog(operationType, resource),
            ResourceOperationType.Remove => CreateResourceLog(operationType, resource),
            ResourceOperationType.Outcome => CreateResourceLog(operationType, resource),
            ResourceOperationType.TransferToWorker => CreateResourceTransferLog(operationType, resource, userResource, userResourceSum),
            ResourceOperationType.TransferFromWorker => CreateResourceTransferLog(operationType, resource, userResource, userResourceSum),
            ResourceOperationType.Edit => CreateResourceLog(operationType, resource),
            _ => throw new ArgumentOutOfRangeException(nameof(operationType), operationType, null)
        };

    /// <summary>
    /// Covers Create, Add, Remove, Outcome and Edit. OperationDate is taken from DateTime.Now,
    /// local server time, not UTC.
    /// </summary>
    private static ResourceLog CreateResourceLog(ResourceOperationType operationType, Resource resource)
    {
        // Quantity is read after the resource method has already changed it, so callers must build
        // the log after calling AddAmount, RemoveAmount or a transfer.
        return new ResourceLog
        {
            OperationType = operationType,
            CompanyId = resource.CompanyId,
            OperationDate = DateTime.Now,
            ResourceName = resource.Type.Name,
            ResourceDetails = resource.Details,
            Quantity = resource.Quantity,
            AdditionalValuesComposite = resource.GetAdditionalValuesJsonComposite(),
            UniquePhysicalId = resource.UniquePhysicalId,
            CreatorId = resource.CreatedBy,

            Supplier = resource.Supplier,
            PurchaseDate = resource.PurchaseDate,
            PurchaseDocumentNumber = resource.PurchaseDocumentNumber,
            InitialValue = resource.InitialValue,
            AmortizationMethod = resource.AmortizationMethod,
            AnnualAmortizationRate = resource.AnnualAmortizationRate,
            NetBookValue = resource.NetBookValue,
            EstimatedEndOfUse = resource.EstimatedEndOfUse,
            WithdrawalReason = resource.WithdrawalReason,
            TechnicalCondition = resource.TechnicalCondition,
            ResourceGroupName = resource.Type.Group?.Name
        };
    }

    /// <summary>
    /// userResourceSum is the worker's held amount, stored in UserQuantity, not the amount moved by
    /// this one transfer.
    /// </summary>
    private static ResourceLog CreateResourceTransferLog(ResourceOperationType operationType, Resource resource,
        UserResource? userResource, int? userResourceSum)
    {
        // Fails fast when a transfer is logged without its user assignment or summed quantity.
        ArgumentNullException.ThrowIfNull(userResource);
        // After this check userResourceSum cannot be null, so the .Value read in the initializer
        // below does not throw.
        ArgumentNullException.ThrowIfNull(userResourceSum);

        // Copies the same fields as CreateResourceLog, except WithdrawalReason, and adds the
        // transferor, owner, user quantity and return date.
        return new ResourceLog
        {
            OperationType = operationType,
            CompanyId = resource.CompanyId,
            OperationDate = DateTime.Now,
            ResourceName = resource.Type.Name,
            ResourceDetails = resource.Details,
            Quantity = resource.Quantity,
            AdditionalValuesComposite = resource.GetAdditionalValuesJsonComposite(),
            UniquePhysicalId = resource.UniquePhysicalId,
            CreatorId = resource.CreatedBy,
            TransferorId = userResource.TransferorId,
            OwnerId = userResource.OwnerId,
            UserQuantity = userResourceSum.Value,
            ReturnDate = userResource.ReturnDate,

            Supplier = resource.Supplier,
            PurchaseDate = resource.PurchaseDate,
            PurchaseDocumentNumber = resource.PurchaseDocumentNumber,
            InitialValue = resource.InitialValue,
            AmortizationMethod = resource.AmortizationMethod,
            AnnualAmortizationRate = resource.AnnualAmortizationRate,
            NetBookValue = resource.NetBookValue,
            EstimatedEndOfUse = resource.EstimatedEndOfUse,
            TechnicalCondition = resource.TechnicalCondition,
            ResourceGroupName = resource.Type.Group?.Name
        };
    }
}
