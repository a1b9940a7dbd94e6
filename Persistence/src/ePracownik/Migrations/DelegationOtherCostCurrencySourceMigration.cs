#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContextAttribute(typeof(global::Persistence.Database.AppDbContext))]
    [global::Microsoft.EntityFrameworkCore.Migrations.MigrationAttribute("20230308123838_DelegationOtherCostCurrencySourceMigration")]
    public partial class DelegationOtherCostCurrencySourceMigration : Migration
    {
    }
}
