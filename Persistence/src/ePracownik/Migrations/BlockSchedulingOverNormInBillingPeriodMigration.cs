/*
 * An Entity Framework Core schema migration for AppDbContext. Up adds a required boolean column to
 * ApplicationUserWorkSchemes, and Down removes it again.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250828101501_BlockSchedulingOverNormInBillingPeriodMigration")]
    public partial class BlockSchedulingOverNormInBillingPeriodMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, the default of false fills every existing row,
            // so present schemes start with the flag off.
            migrationBuilder.AddColumn<bool>(
                name: "BlockSchedulingOverNormInBillingPeriod",
                table: "ApplicationUserWorkSchemes",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards stored flags, so rolling back and reapplying resets
            // every row to false.
            migrationBuilder.DropColumn(
                name: "BlockSchedulingOverNormInBillingPeriod",
                table: "ApplicationUserWorkSchemes");
        }
    }
}
