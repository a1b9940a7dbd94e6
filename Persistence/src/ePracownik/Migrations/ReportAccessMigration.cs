using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20230519114539_ReportAccessMigration")]
    public partial class ReportAccessMigration : Migration
    {
    }
}
