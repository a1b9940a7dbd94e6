/*
 * Immutable record of one transfer: quantity, nullable party ids and names, transfer date, and an
 * optional return date.
 */
namespace Application.CaApplication.Resources.DTO;

public record ResourceTransferViewModel(int Quantity, string? TransferorId, string? TransferorName, string? OwnerId,
    string? OwnerName, DateTime TransferDate, DateTime? ReturnDate);
