using Domain;
using System;

namespace Application.Applications.Duplication
{
    /// <summary>
    ///     Model danych służący do kopiowania ścieżki akceptacji ze wniosku do aplikacji <see cref="ApplicationType"/> - APPLICATION-ACCEPTATIONQUEUE-COPY
    /// </summary>
    public record ApplicationAdditionalAcceptanceRoleQueueDuplicate
    {
        /// <summary>
        ///     Typ akceptacji (<see cref="ApplicationAcceptanceType"/>)
        /// </summary>
        public ApplicationAcceptanceType Type { get; init; }

        /// <summary>
        ///     Kolejnośc w ścieżce akceptacji
        /// </summary>
        public short Order { get; init; }
    }
}
