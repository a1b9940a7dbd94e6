/*
 * Immutable record describing one transfer: quantity, transferor, transfer date and a nullable
 * return date.
 */
using System;

namespace Application.CaApplication.Resources.DTO;

public record UserTransferResourceViewModel(
    int Id,
    int Quantity,
    string TransferorName,
    string TransferorId,
    DateTime TransferDate,
    DateTime? ReturnDate
);
