namespace Application.Core.Services
{
    /// <summary>
    /// Status postępu procesu walidacji tłumaczeń.
    /// </summary>
    public class TranslationValidationProgress
    {
        /// <summary>
        /// Numer aktualnego etapu
        /// </summary>
        public int CurrentStep { get; set; }

        /// <summary>
        /// Całkowita liczba etapów
        /// </summary>
        public int TotalSteps { get; set; }

        /// <summary>
        /// Nazwa przetwarzanego typu encji
        /// </summary>
        public string CurrentEntityType { get; set; } = string.Empty;

        /// <summary>
        /// Liczba przetworzonych encji w aktualnym etapie
        /// </summary>
        public int ProcessedCount { get; set; }

        /// <summary>
        /// Liczba utworzonych rekordów tłumaczeń w aktualnym etapie
        /// </summary>
        public int CreatedCount { get; set; }
    }

    /// <summary>
    /// Wynik walidacji tłumaczeń.
    /// </summary>
    public class TranslationValidationResult
    {
        /// <summary>
        /// Liczba przeskanowanych encji
        /// </summary>
        public int TotalEntitiesScanned { get; set; }

        /// <summary>
        /// Liczba znalezionych tekstów
        /// </summary>
        public int TotalTextsFound { get; set; }

        /// <summary>
        /// Liczba utworzonych rekordów tłumaczeń
        /// </summary>
        public int TranslationsCreated { get; set; }

        /// <summary>
        /// Liczba pominiętych rekordów tłumaczeń
        /// </summary>
        public int TranslationsSkipped { get; set; }

        /// <summary>
        /// Przetworzone typy encji
        /// </summary>
        public List<string> EntityTypesProcessed { get; set; } = new();

        /// <summary>
        /// Lista błędów
        /// </summary>
        public List<string> Errors { get; set; } = new();
    }
}
