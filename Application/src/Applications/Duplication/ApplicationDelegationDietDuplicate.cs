using Domain;
using System;

namespace Application.Applications.Duplication
{
    /// <summary>
    ///     Reprezentacja diety <see cref="ApplicationDelegationDiet"/> - PUE-1913-INTERNALAPPLICATION-COPY, Application TD
    /// </summary>
    public record ApplicationDelegationDietDuplicate
    {
        /// <summary>
        ///     Kwota diety
        /// </summary>
        public decimal DelegationDietAmount { get; init; }

        /// <summary>
        ///     Data obowiązywania diety
        /// </summary>
        public DateTime ExpiryDate { get; init; }
    }
}
