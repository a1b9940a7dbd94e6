/*
 * Adds a table that holds overtime-export settings for each company, keyed by the company's id and
 * linked to the Companies table. Up creates the table with its key and foreign key, and Down drops
 * it again, which deletes every stored configuration.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250711110735_UserApplicationOvertimeExportConfigurationMigration")]
    public partial class UserApplicationOvertimeExportConfigurationMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every column except CompanyId is a nullable int, so a row can exist with no settings
            // filled in. The flag-like columns are stored as int, so reading code must map those
            // values itself. Id is an ordinary nullable column and is not the key.
            migrationBuilder.CreateTable(
                name: "UserApplicationOvertimeExportConfigurations",
                columns: table => new
                {
                    CompanyId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Id = table.Column<int>(type: "int", nullable: true),
                    ExportWorkDirectory = table.Column<int>(type: "int", nullable: true),
                    ExportMealAllowanceDirectory = table.Column<int>(type: "int", nullable: true),
                    IsHourApplicationVisible = table.Column<int>(type: "int", nullable: true),
                    IsMealVisible = table.Column<int>(type: "int", nullable: true),
                    IsKilometersVisible = table.Column<int>(type: "int", nullable: true),
                    IsPelletsVisible = table.Column<int>(type: "int", nullable: true),
                    IsFuelCardVisible = table.Column<int>(type: "int", nullable: true),
                    IsFlatRateAccommodationVisible = table.Column<int>(type: "int", nullable: true),
                    IsHourDefinitionAfternoonVisible = table.Column<int>(type: "int", nullable: true),
                    IsHourDefinitionNightVisible = table.Column<int>(type: "int", nullable: true),
                    IsHourDefinitionHolidaysVisible = table.Column<int>(type: "int", nullable: true),
                    IsHourDefinitionVisitVisible = table.Column<int>(type: "int", nullable: true),
                    IsHourDefinitionStandbyVisible = table.Column<int>(type: "int", nullable: true),
                    IsHourDefinitionOtherVisible = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // Keying on CompanyId allows at most one configuration row per company, so
                    // inserting a second row for the same company fails.
                    table.PrimaryKey("PK_UserApplicationOvertimeExportConfigurations", x => x.CompanyId);
                    // CompanyId must match an existing Companies.Id or the insert fails. Cascade
                    // delete removes a company's configuration when that company is deleted.
                    table.ForeignKey(
                        name: "FK_UserApplicationOvertimeExportConfigurations_Companies_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Companies",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Running Down and then Up leaves an empty table, because the dropped rows are not
            // restored.
            migrationBuilder.DropTable(
                name: "UserApplicationOvertimeExportConfigurations");
        }
    }
}
