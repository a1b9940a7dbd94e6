/*
 * Immutable record pairing a resource id and total quantity with its transfer entries.
 */
using System.Collections.Generic;

namespace Application.CaApplication.Resources.DTO;

public record UserResourceViewModel(
    int TotalQuantity,
    int ResourceId,
    IEnumerable<UserTransferResourceViewModel> Transfers
);
