namespace Application.Applications.Duplication
{
    /// <summary>
    ///     Skopiowanie kategorii wniosków <see cref="Domain.ApplicationCategory"/>- GEN-INTERNALAPPLICATION-COPY
    /// </summary>
    public record ApplicationCategoryDuplicate
    {
        /// <summary>
        ///     Kolejność w renderowaniu
        /// </summary>
        public short Order { get; init; }

        /// <summary>
        ///     Nazwa/etykieta
        /// </summary>
        public string Name { get; init; }

        /// <summary>
        ///     Określa czy jest aktywna
        /// </summary>
        public bool Active { get; init; }
    }
}
