using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20260428132830_BreakPatternDayTimeDefinitionMigration")]
    public partial class BreakPatternDayTimeDefinitionMigration : Migration
    {
    }
}
