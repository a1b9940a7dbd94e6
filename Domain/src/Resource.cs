/*
 * Models a stock item that a company holds in some quantity, hands to and takes back from workers,
 * withdraws and tops up, with purchase and amortization data. Create checks the input, builds the
 * entity, then fills extra field values through SetFields; EditResource reuses SetFields after
 * replacing the editable data. Quantity changes go through the transfer and amount methods. Bad
 * arguments throw, while a broken business rule returns a failed Result and leaves stock
 * unchanged. Nine of the purchase and amortization values each carry a Show...ToOwner flag and a
 * permitted role id, and SetPredefinedRestrictions writes all of these pairs together.
 */
using Domain.Abstractions;
using Domain.Common;
using Domain.Dto;
using Domain.Enums;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace Domain;

public class Resource : BaseAuditableEntity
{
    /// <summary>
    /// Starts empty and is filled or updated only by SetFields; each entry links one field of the
    /// resource's type to its value.
    /// </summary>
    public ICollection<AdditionalResourceFieldValue> AdditionalResourceFieldValues { get; } = [];
    public ICollection<UserResource> Transfers { get; init; } = [];
    public ICollection<Application> SkipApplications { get; init; } = [];
    public ICollection<ResourceImage> Images { get; init; } = [];

    /// <summary>
    /// Private, so outside code builds instances only through Create, which enforces the quantity,
    /// value and date rules; EF Core can still use this constructor when loading rows.
    /// </summary>
    private Resource()
    { }

    /// <summary>
    /// Create assigns the Type object rather than TypeId. SetFields reads
    /// Type.AdditionalResourceFields, so Type must be loaded before fields are set or edited.
    /// </summary>
    public ResourceType Type { get; private init; }
    public int TypeId { get; private init; }

    /// <summary>
    /// Create sets only CompanyId and leaves the Company navigation unset.
    /// </summary>
    public Company Company { get; private set; }
    public Guid CompanyId { get; private set; }

    public string Details { get; private set; }

    public int Quantity { get; private set; }
    /// <summary>
    /// Stored trimmed. When non-blank, Create requires a quantity of 1 and turns
    /// AllowAddingNewResources off.
    /// </summary>
    public string? UniquePhysicalId { get; private init; }

    public bool Irreclaimable { get; private init; }
    public bool AllowAddingNewResources { get; private init; }

    public int? BaseImageId { get; private set; }

    [MaxLength(512)]
    public string? Supplier { get; private set; }
    public bool ShowSupplierToOwner { get; private set; }
    public int? SupplierPermittedRoleId { get; private set; }
    public ApplicationRole? SupplierPermittedRole { get; private set; }

    public DateTime? PurchaseDate { get; private set; }
    public bool ShowPurchaseDateToOwner { get; private set; }
    public int? PurchaseDatePermittedRoleId { get; private set; }
    public ApplicationRole? PurchaseDatePermittedRole { get; private set; }

    [MaxLength(1024)]
    public string? PurchaseDocumentNumber { get; private set; }
    public bool ShowPurchaseDocumentToOwner { get; private set; }
    public int? PurchaseDocumentPermittedRoleId { get; private set; }
    public ApplicationRole? PurchaseDocumentPermittedRole { get; private set; }

    /// <summary>
    /// Stored with up to 18 digits, 2 of them after the point.
    /// </summary>
    [Precision(18, 2)]
    public decimal? InitialValue { get; private set; }
    public bool ShowInitialValueToOwner { get; private set; }
    public int? InitialValuePermittedRoleId { get; private set; }
    public ApplicationRole? InitialValuePermittedRole { get; private set; }

    public ResourceAmortizationMethod? AmortizationMethod { get; private set; }
    public bool ShowAmortizationMethodToOwner { get; private set; }
    public int? AmortizationMethodPermittedRoleId { get; private set; }
    public ApplicationRole? AmortizationMethodPermittedRole { get; private set; }

    /// <summary>
    /// Up to 5 digits with 2 decimals, so at most 999.99 in storage.
    /// </summary>
    [Precision(5, 2)]
    public Percentage? AnnualAmortizationRate { get; private set; }
    public bool ShowAnnualAmortizationRateToOwner { get; private set; }
    public int? AnnualAmortizationRatePermittedRoleId { get; private set; }
    public ApplicationRole? AnnualAmortizationRatePermittedRole { get; private set; }

    [Precision(18, 2)]
    public decimal? NetBookValue { get; private set; }
    public bool ShowNetBookValueToOwner { get; private set; }
    public int? NetBookValuePermittedRoleId { get; private set; }
    public ApplicationRole? NetBookValuePermittedRole { get; private set; }

    public ResourceTechnicalCondition? TechnicalCondition { get; private set; }
    public bool ShowTechnicalConditionToOwner { get; private set; }
    public int? TechnicalConditionPermittedRoleId { get; private set; }
    public ApplicationRole? TechnicalConditionPermittedRole { get; private set; }

    public DateTime? EstimatedEndOfUse { get; private set; }
    public bool ShowEstimatedEndOfUseToOwner { get; private set; }
    public int? EstimatedEndOfUsePermittedRoleId { get; private set; }
    public ApplicationRole? EstimatedEndOfUsePermittedRole { get; private set; }

    public ResourceWithdrawalReason? WithdrawalReason { get; private set; }
    public bool ShowWithdrawalReasonToOwner { get; private set; }

    /// <summary>
    /// Overwrites all nine flag and role-id pairs with the given values, without any checks. Only
    /// the Id properties are set, not the role navigations, and the withdrawal-reason flag is left
    /// as it is.
    /// </summary>
    public void SetPredefinedRestrictions(
        bool showSupplierToOwner, int? supplierPermittedRoleId,
        bool showPurchaseDateToOwner, int? purchaseDatePermittedRoleId,
        bool showPurchaseDocumentToOwner, int? purchaseDocumentPermittedRoleId,
        bool showInitialValueToOwner, int? initialValuePermittedRoleId,
        bool showAmortizationMethodToOwner, int? amortizationMethodPermittedRoleId,
        bool showAnnualAmortizationRateToOwner, int? annualAmortizationRatePermittedRoleId,
        bool showNetBookValueToOwner, int? netBookValuePermittedRoleId,
        bool showTechnicalConditionToOwner, int? technicalConditionPermittedRoleId,
        bool showEstimatedEndOfUseToOwner, int? estimatedEndOfUsePermittedRoleId
        )
    {
        ShowSupplierToOwner = showSupplierToOwner;
        SupplierPermittedRoleId = supplierPermittedRoleId;

        ShowPurchaseDateToOwner = showPurchaseDateToOwner;
        PurchaseDatePermittedRoleId = purchaseDatePermittedRoleId;

        ShowPurchaseDocumentToOwner = showPurchaseDocumentToOwner;
        PurchaseDocumentPermittedRoleId = purchaseDocumentPermittedRoleId;

        ShowInitialValueToOwner = showInitialValueToOwner;
        InitialValuePermittedRoleId = initialValuePermittedRoleId;

        ShowAmortizationMethodToOwner = showAmortizationMethodToOwner;
        AmortizationMethodPermittedRoleId = amortizationMethodPermittedRoleId;

        ShowAnnualAmortizationRateToOwner = showAnnualAmortizationRateToOwner;
        AnnualAmortizationRatePermittedRoleId = annualAmortizationRatePermittedRoleId;

        ShowNetBookValueToOwner = showNetBookValueToOwner;
        NetBookValuePermittedRoleId = netBookValuePermittedRoleId;

        ShowTechnicalConditionToOwner = showTechnicalConditionToOwner;
        TechnicalConditionPermittedRoleId = technicalConditionPermittedRoleId;

        ShowEstimatedEndOfUseToOwner = showEstimatedEndOfUseToOwner;
        EstimatedEndOfUsePermittedRoleId = estimatedEndOfUsePermittedRoleId;
    }

    public static Resource Create(ResourceType type, string creatorId, Guid companyId, string details,
        int quantity, string uniquePhysicalId, bool irreclaimable, bool allowAddingNewResources,
        string? supplier, DateTime? purchaseDate, string? purchaseDocumentNumber, decimal? initialValue,
        ResourceAmortizationMethod? amortizationMethod, decimal? annualAmortizationRate, decimal? netBookValue,
        ResourceTechnicalCondition? technicalCondition, DateTime? estimatedEndOfUse,
        IEnumerable<AdditionalResourceValueDto> additionalResourceFieldValues)
    {
        // Rejects any quantity below 1, so zero and negative values both throw here.
        ThrowIfQuantityLessThanZero(quantity);

        if (quantity == 0)
            throw new ArgumentException("Quantity cannot be zero");

        // Example: quantity 3 with id "A1" throws, while quantity 3 with a null or whitespace id
        // passes. A whitespace-only id is stored as an empty string after Trim and counts as
        // unset.
        if (quantity > 1 && !string.IsNullOrWhiteSpace(uniquePhysicalId))
            throw new Exception($"Resource can be has more then one quantity only when {nameof(UniquePhysicalId)} is not set.");

        // Null passes and zero passes; only negative values throw, with the caller's argument text
        // in the message.
        ThrowIfValueLessThanZero(initialValue);
        ThrowIfValueLessThanZero(annualAmortizationRate);
        ThrowIfValueLessThanZero(netBookValue);

        // A rate without a method is rejected, but a method without a rate is allowed.
        if (annualAmortizationRate.HasValue && !amortizationMethod.HasValue)
        {
            throw new ArgumentException("Annual amortization method cannot be null when annual amortization rates are specified");
        }

        // Checked only when both dates are given. Equal dates pass because the comparison is
        // strict.
        if (estimatedEndOfUse.HasValue && purchaseDate.HasValue && estimatedEndOfUse.Value < purchaseDate.Value)
        {
            throw new ArgumentException("Estimated end of use date cannot be less than purchased date");
        }

        // Details must be non-null because Trim is called on it directly; the nullable strings are
        // trimmed only when present. AllowAddingNewResources keeps the caller's value only when no
        // unique id is given.
        var resource = new Resource
        {
            Type = type,
            Details = details.Trim(),
            Quantity = quantity,
            UniquePhysicalId = uniquePhysicalId?.Trim(),
            Irreclaimable = irreclaimable,
            AllowAddingNewResources = string.IsNullOrWhiteSpace(uniquePhysicalId) && allowAddingNewResources,
            CreatedBy = creatorId,
            CompanyId = companyId,
            Supplier = supplier?.Trim(),
            PurchaseDate = purchaseDate,
            PurchaseDocumentNumber = purchaseDocumentNumber?.Trim(),
            InitialValue = initialValue,
            AmortizationMethod = amortizationMethod,
            AnnualAmortizationRate = annualAmortizationRate,
            NetBookValue = netBookValue,
            TechnicalCondition = technicalCondition,
            EstimatedEndOfUse = estimatedEndOfUse
        };

        // Runs after Type is assigned, because SetFields resolves each DTO against
        // Type.AdditionalResourceFields.
        resource.SetFields(additionalResourceFieldValues);

        return resource;
    }

    public void SetFields(IEnumerable<AdditionalResourceValueDto> additionalResourceFieldValues)
    {
        // Type must be non-null here, and for an edited resource it must be loaded together with
        // its fields.
        var resourceFields = Type.AdditionalResourceFields;

        foreach (var additionalResourceFieldValue in additionalResourceFieldValues)
        {
            // A DTO matches the first field whose Id or whose Name equals its own, so either key
            // alone is enough. If several fields share a name, list order decides which one
            // matches.
            var field = resourceFields.FirstOrDefault(x =>
                x.Id == additionalResourceFieldValue.Id ||
                x.Name == additionalResourceFieldValue.Name
            );

            // DTOs that match no field of the type are skipped without any error.
            if (field is null) continue;

            // Looks up the existing value by the matched field, so a DTO matched by name alone, or
            // a field not saved yet, updates its value rather than adding a second one.
            var resourceValue = AdditionalResourceFieldValues.FirstOrDefault(x =>
                x.Field == field
            );

            // An existing value is overwritten in place. DTOs never remove values, so fields left
            // out of the input keep their old values.
            if (resourceValue is not null)
            {
                resourceValue.Value = additionalResourceFieldValue.Value;
                continue;
            }

            var newValue = new AdditionalResourceFieldValue
            {
                Field = field,
                Value = additionalResourceFieldValue.Value
            };

            AdditionalResourceFieldValues.Add(newValue);
        }
    }

    /// <summary>
    /// Replaces every editable value, setting omitted optional ones to null, then merges the extra
    /// fields. Type, quantity, unique id and visibility settings are not touched.
    /// </summary>
    public void EditResource(string details, string? supplier, DateTime? purchaseDate, string? purchaseDocumentNumber,
        decimal? initialValue, ResourceAmortizationMethod? amortizationMethod,
        decimal? annualAmortizationRate, decimal? netBookValue, DateTime? estimatedEndOfUse,
        ResourceTechnicalCondition? technicalCondition,
        ICollection<AdditionalResourceValueDto> additionalResourceFieldValues)
    {
        // All checks run before any assignment, so a throw leaves the entity unchanged.
        ThrowIfValueLessThanZero(annualAmortizationRate);
        ThrowIfValueLessThanZero(netBookValue);

        if (annualAmortizationRate.HasValue && !amortizationMethod.HasValue)
        {
            throw new ArgumentException("Annual amortization method cannot be null when annual amortization rates are specified");
        }

        if (estimatedEndOfUse.HasValue && purchaseDate.HasValue && estimatedEndOfUse.Value < purchaseDate.Value)
        {
            throw new ArgumentException("Estimated end of use date cannot be less than purchased date");
        }

        Details = details.Trim();
        Supplier = supplier?.Trim();
        PurchaseDate = purchaseDate;
        PurchaseDocumentNumber = purchaseDocumentNumber?.Trim();
        InitialValue = initialValue;
        AmortizationMethod = amortizationMethod;
        AnnualAmortizationRate = annualAmortizationRate;
        NetBookValue = netBookValue;
        TechnicalCondition = technicalCondition;
        EstimatedEndOfUse = estimatedEndOfUse;

        SetFields(additionalResourceFieldValues);
    }

    /// <summary>
    /// Takes stock out for a worker. Example: with Quantity 5, transferring 5 leaves 0, while
    /// transferring 7 returns a failure and keeps 5; a quantity below 1 throws instead.
    /// </summary>
    public Result TransferToWorker(in int quantity)
    {
        ThrowIfQuantityLessThanZero(quantity);

        if (Quantity < quantity)
        {
            var error = "Resource quantity cannot be less than transferred quantity.";
            // This failure carries no status code, unlike the failures from RemoveAmount and
            // AddAmount.
            return Result.Failure([error]);
        }

        Quantity -= quantity;
        return Result.Success();
    }

    /// <summary>
    /// Puts stock back from a worker with no upper-bound check. For irreclaimable items it returns
    /// a failure and leaves stock unchanged.
    /// </summary>
    public Result TransferFromWorker(in int quantity)
    {
        ThrowIfQuantityLessThanZero(quantity);

        if (Irreclaimable)
        {
            var error = "Irreclaimable resource cannot be returned.";
            return Result.Failure([error]);
        }

        Quantity += quantity;
        return Result.Success();
    }

    /// <summary>
    /// For irreclaimable items only. The items are used up, so stock stays as it is.
    /// </summary>
    public Result RemoveFromWorker(in int quantity)
    {
        // A quantity below 1 still throws, even though the amount is not otherwise used.
        ThrowIfQuantityLessThanZero(quantity);

        if (!Irreclaimable)
        {
            var error = "Only irreclaimable resources can be removed from the worker.";
            return Result.Failure([error]);
        }

        return Result.Success();
    }

    /// <summary>
    /// Withdraws stock and records why. Each successful call overwrites the reason, also with null,
    /// so only the last withdrawal's reason is kept.
    /// </summary>
    public Result RemoveAmount(in int quantity, in ResourceWithdrawalReason? withdrawalReason)
    {
        ThrowIfQuantityLessThanZero(quantity);

        if (Quantity < quantity)
        {
            var error = "The quantity of resources to be removed cannot be less than the quantity in stock.";
            return Result.Failure([error], HttpStatusCode.BadRequest);
        }

        Quantity -= quantity;
        WithdrawalReason = withdrawalReason;
        return Result.Success();
    }

    /// <summary>
    /// Tops up stock only for resources created with AllowAddingNewResources, which Create sets to
    /// false whenever a unique physical id is given.
    /// </summary>
    public Result AddAmount(in int quantity)
    {
        ThrowIfQuantityLessThanZero(quantity);

        if (!AllowAddingNewResources)
        {
            var error = "Resource does not allow adding new resources.";
            return Result.Failure([error], HttpStatusCode.BadRequest);
        }

        Quantity += quantity;
        return Result.Success();
    }

    /// <summary>
    /// Throws a plain Exception, not an ArgumentException, for any quantity below 1. Create and
    /// every quantity-changing method call it.
    /// </summary>
    private static void ThrowIfQuantityLessThanZero(in int quantity)
    {
        if (quantity < 1)
            throw new Exception($"Quantity cannot be less than {1}.");
    }

    /// <summary>
    /// CallerArgumentExpression fills paramName with the caller's argument text; for example,
    /// netBookValue of -1 throws "netBookValue cannot be less than 0.".
    /// </summary>
    private static void ThrowIfValueLessThanZero(in decimal? value, [CallerArgumentExpression(nameof(value))] string? paramName = null)
    {
        if (value is not null && value < 0)
            throw new Exception($"{paramName} cannot be less than 0.");
    }

    /// <summary>
    /// Builds a JSON object keyed by each value's field name; for example, field "Color" with the
    /// string value "Red" serializes as {"Color":"Red"}. Each Field must be loaded, and two values
    /// whose fields share a name make ToDictionary throw.
    /// </summary>
    public string GetAdditionalValuesJsonComposite()
    {
        var collection = AdditionalResourceFieldValues
            .ToDictionary(
                x => x.Field.Name,
                x => x.Value
            );

        var json = JsonSerializer.Serialize(collection);

        return json;
    }
}
