using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210329090851_OvertimeSummaryExportRemoveUserRef")]
    public partial class OvertimeSummaryExportRemoveUserRef : Migration { }
}
