/*
 * Immutable log entry for one resource operation; CreatorId is non-nullable, while the creator,
 * transferor and owner names and Ids may be null, as may ReturnDate.
 */
using System;
using Domain.Enums;

namespace Application.CaApplication.Resources.DTO;

public sealed record ResourceLogViewModel(
    int Id, 
    ResourceOperationType OperationType, 
    DateTime OperationDate,
    string ResourceName,
    string Details,
    int Quantity,
    string UniquePhysicalId,
    string CreatorId,
    string? CreatorName,
    string? TransferorId,
    string? TransferorName,
    string? OwnerId,
    string? OwnerName,
    int UserQuantity,
    DateTime? ReturnDate
);
