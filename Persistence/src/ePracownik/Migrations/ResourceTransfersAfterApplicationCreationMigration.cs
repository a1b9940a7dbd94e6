/*
 * Entity Framework Core migration for AppDbContext that adds two resource-blocking columns in Up
 * and removes them in Down; the Migration attribute's identifier sets its place in the migration
 * sequence.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20241129111658_ResourceTransfersAfterApplicationCreationMigration")]
    public partial class ResourceTransfersAfterApplicationCreationMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing UserApplications rows get NULL instead of needing a value.
            migrationBuilder.AddColumn<bool>(
                name: "ResourceBlocked",
                table: "UserApplications",
                type: "bit",
                nullable: true);

            // Non-nullable, so defaultValue 0 fills every existing Applications row when the
            // column is added.
            migrationBuilder.AddColumn<int>(
                name: "ResourceBlockingMode",
                table: "Applications",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping discards any stored values, so reapplying Up leaves rows NULL again.
            migrationBuilder.DropColumn(
                name: "ResourceBlocked",
                table: "UserApplications");

            // Reapplying Up after this resets every existing row to 0.
            migrationBuilder.DropColumn(
                name: "ResourceBlockingMode",
                table: "Applications");
        }
    }
}
