using Domain.ComplexTypes;
using Domain;

namespace Application.Applications.Duplication
{
    /// <summary>
    ///     Model danych służący do kopiowania <see cref="ApplicationBonusConfiguration"/> - GEN-INTERNALAPPLICATION-COPY, ApplicationType TA
    /// </summary>
    public record ApplicationBonusConfigurationDuplicate
    {
        /// <summary>
        ///     Determinuje możliwość przyznania premii
        /// </summary>
        public bool AllowBonusAcceptanceFinalizationByHr { get; init; }

        /// <summary>
        ///     URL zewnętrznego zasobu do zarządzania premiami
        /// </summary>
        public string ExternalUrlForBonusAcceptanceSystem { get; init; }

        /// <summary>
        ///     Maksymalnie dostępny etat dla premii uznaniowej
        /// </summary>
        public HrComponentElementParent MaxEngagementHrElement { get; init; } = new HrComponentElementParent(null, null);

        /// <summary>
        ///     Komponent HR zawierający zaakceptowaną przez pracodawcę kwotę premii uznaniowej
        /// </summary>
        public HrComponentElementParent AcceptedBonusAmountHrElement { get; init; } = new HrComponentElementParent(null, null);
    }
}
