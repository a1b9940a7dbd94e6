/*
 * Immutable positional record holding one listed resource row: resource and group names, physical
 * identifier, quantity, transfer and nullable return dates, transferor, and an irreclaimable flag.
 */
using System;

namespace Application.CaApplication.Resources.DTO;

public record UserResourceListItemViewModel(
    int Id,
    int ResourceId,
    string Name,
    string GroupName,
    string? Details,
    string UniquePhysicalId,
    int Quantity,
    DateTime TransferDate,
    DateTime? ReturnDate,
    string TransferorName,
    string TransferorId,
    bool Irreclaimable
);
