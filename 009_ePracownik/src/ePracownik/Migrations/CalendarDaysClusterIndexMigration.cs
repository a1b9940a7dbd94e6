using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20260311061847_CalendarDaysClusterIndexMigration")]
    public partial class CalendarDaysClusterIndexMigration : Migration
    {
    }
}
