/*
 * Migration for AppDbContext that adds an optional Shortcut column to calendar report
 * configurations and rebuilds the unique FileManagers index without its row filter; Down reverses
 * both.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20240403123211_CalendarReportConfigurationShortcutMigration")]
    public partial class CalendarReportConfigurationShortcutMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropped here and recreated below so that its filter can change.
            migrationBuilder.DropIndex(
                name: "IX_FileManagers_Name_CompanyId_UserId_ParentId",
                table: "FileManagers");

            // Nullable, so rows that already exist simply get NULL.
            migrationBuilder.AddColumn<string>(
                name: "Shortcut",
                table: "CalendarReportConfigurations",
                type: "nvarchar(64)",
                maxLength: 64,
                nullable: true);

            // Without a filter, rows with a NULL ParentId also count; SQL Server treats those
            // NULLs as equal, so two top-level entries sharing Name, CompanyId and UserId now
            // collide, and creation fails if such rows already exist.
            migrationBuilder.CreateIndex(
                name: "IX_FileManagers_Name_CompanyId_UserId_ParentId",
                table: "FileManagers",
                columns: new[] { "Name", "CompanyId", "UserId", "ParentId" },
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "IX_FileManagers_Name_CompanyId_UserId_ParentId",
                table: "FileManagers");

            migrationBuilder.DropColumn(
                name: "Shortcut",
                table: "CalendarReportConfigurations");

            // The filter again leaves rows with a NULL ParentId out of the uniqueness check.
            migrationBuilder.CreateIndex(
                name: "IX_FileManagers_Name_CompanyId_UserId_ParentId",
                table: "FileManagers",
                columns: new[] { "Name", "CompanyId", "UserId", "ParentId" },
                unique: true,
                filter: "[ParentId] IS NOT NULL");
        }
    }
}
