using Domain.Abstractions;
using Domain.Dto;
using Domain.Enums;
using Domain.TempAbstractions.Messaging;
using System;
using System.Collections.Generic;

namespace Domain.ToRemove.ResourceCommands
{
    /// <summary>
    /// Edycja zasobu
    /// </summary>
    /// <param name="Id">Id zasobu</param>
    /// <param name="Details">Szczegóły zasobu</param>
    /// <param name="Supplier">Dostawca</param>
    /// <param name="AdditionalValues">Lista dodatkowych wartości</param>
    /// <param name="Password">Hasło potwierdzające operację</param>
    /// <param name="GroupName">Nazwa grupy do której należy zasób (np. 'Laptopy')</param>
    public sealed record EditResourceCommand(
        int Id,
        string? Details,
        string? Supplier,
        bool ShowSupplierToOwner,
        int? SupplierPermittedRoleId,
        DateTime? PurchaseDate,
        bool ShowPurchaseDateToOwner,
        int? PurchaseDatePermittedRoleId,
        string? PurchaseDocumentNumber,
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
        ICollection<AdditionalResourceValueDto> AdditionalValues,
        string? Password,
        string GroupName
        ) : ResourceApplicationOperation, ICommand;
}
