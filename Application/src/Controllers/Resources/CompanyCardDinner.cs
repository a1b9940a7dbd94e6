/*
 * Holds settings for importing dinner data: a database server, catalog, credentials and query, the
 * import type, optional subsidy and supplement element and parent ids, and RcpCardLength.
 */
using Domain.Dinners;

namespace Application.Controllers.Resources
{
    public class CompanyCardDinner
    {
        public string Query { get; set; }

        public string Server { get; set; }

        public string InitialCatalog { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public DinnerImportType Type { get; set; }

        public int? SubsidyElementId { get; set; }

        public int? SubsidyParentId { get; set; }

        public int? SupplementElementId { get; set; }

        public int? SupplementParentId { get; set; }

        public int RcpCardLength { get; set; }
    }
}
