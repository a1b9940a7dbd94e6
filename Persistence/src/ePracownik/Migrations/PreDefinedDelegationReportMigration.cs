using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20231017090749_PreDefinedDelegationReportMigration")]
    public partial class PreDefinedDelegationReportMigration : Migration
    {
    }
}
