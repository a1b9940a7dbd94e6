using Domain;
using System;

namespace Application.Applications.Duplication
{
    /// <summary>
    ///     Model służący do kopiowania informacji o kolejności/queue w procesie akceptacji - GEN-INTERNALAPPLICATION-COPY,
    ///     <see cref="ApplicationType"/>: TD
    /// </summary>
    public record ApplicationDelegationWorkTimeAcceptanceRoleQueueDuplicate
    {
        /// <summary>
        ///     Typ wnioskowanej akceptacji
        /// </summary>
        public ApplicationAcceptanceType Type { get; init; }

        /// <summary>
        ///     Kolejność w określaniu akceptacji
        /// </summary>
        public short Order { get; init; }
    }
}
