using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20260218190245_PrintOnlyAcceptedMigration")]
    public partial class PrintOnlyAcceptedMigration : Migration
    {
    }
}
