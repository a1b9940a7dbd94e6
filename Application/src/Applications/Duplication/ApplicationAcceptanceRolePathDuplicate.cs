using Domain;

namespace Application.Applications.Duplication
{
    /// <summary>
    ///     Skopiowana ścieżka akceptacji - GEN-INTERNALAPPLICATION-COPY
    /// </summary>
    public record ApplicationAcceptanceRolePathDuplicate
    {
        /// <summary>
        ///     Nazwa roli w ścieżce radkaptacji
        /// </summary>
        public string RoleName { get; init; }

        /// <summary>
        ///     Kolejność
        /// </summary>
        public int Order { get; init; }

        /// <summary>
        ///     Określa czy mamy pomijać akceptację finalną (HR) w przypadku, gdy wniosek musi przejść przez nią w celu sfinalizowania
        ///     akceptacji
        /// </summary>
        public bool FinalAcceptationQueueSkip { get; init; }
    }
}
