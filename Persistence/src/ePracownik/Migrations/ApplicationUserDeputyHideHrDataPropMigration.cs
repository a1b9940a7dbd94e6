using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250704120709_ApplicationUserDeputyHideHrDataPropMigration")]
    public partial class ApplicationUserDeputyHideHrDataPropMigration : Migration
    {
    }
}
