using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20240125135310_AutoBusinessEntranceExitOffMigration")]
    public partial class AutoBusinessEntranceExitOffMigration : Migration
    {

    }
}
