/*
 * Carries every input for creating a resource as one positional record, so that a messaging
 * handler can receive it through ICommand<int> and answer with an int. It also inherits whatever
 * ResourceApplicationOperation defines. Records compare by value, but AdditionalValues is a List,
 * which compares by reference, so two commands holding equal but separate lists are not equal.
 */
namespace Domain.ToRemove.ResourceCommands;

using Abstractions;

using Dto;

using Enums;

using TempAbstractions.Messaging;

/// <summary>
/// Most optional facts come as a trio: the value itself, a ShowXToOwner flag, and a nullable
/// PermittedRoleId. The nullable value types let a caller leave dates, amounts, methods and
/// conditions unset.
/// </summary>
public record CreateResourceCommand(
    string Name,
    string Details,
    int Quantity,
    string UniquePhysicalId,
    bool Irreclaimable,
    bool AllowAddingNewResources,
    string Supplier,
    bool ShowSupplierToOwner,
    int? SupplierPermittedRoleId,
    DateTime? PurchaseDate,
    bool ShowPurchaseDateToOwner,
    int? PurchaseDatePermittedRoleId,
    string PurchaseDocumentNumber,
    bool ShowPurchaseDocumentNumberToOwner,
    int? PurchaseDocumentNumberPermittedRoleId,
    decimal? InitialValue,
    bool ShowInitialValueToOwner,
    int? InitialValuePermittedRoleId,
    ResourceAmortizationMethod? AmortizationMethod,
    bool ShowAmortizationMethodToOwner,
    int? AmortizationMethodPermittedRoleId,
    decimal? AnnualAmortizationRate,
    bool ShowAnnualAmortizationRateToOwner,
    int? AnnualAmortizationRatePermittedRoleId,
    decimal? NetBookValue,
    bool ShowNetBookValueToOwner,
    int? NetBookValuePermittedRoleId,
    ResourceTechnicalCondition? TechnicalCondition,
    bool ShowTechnicalConditionToOwner,
    int? TechnicalConditionPermittedRoleId,
    DateTime? EstimatedEndOfUse,
    bool ShowEstimatedEndOfUseToOwner,
    int? EstimatedEndOfUsePermittedRoleId,
    List<AdditionalResourceValueDto> AdditionalValues,
    string Password,
    string GroupName ) : ResourceApplicationOperation, ICommand<int>;
