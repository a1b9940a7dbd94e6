/*
 * Moves overtime uniqueness from per-day and per-company-month keys to keys that also include user
 * and company. Up drops the old unique indexes, adds a required CompanyId to Overtimes and fills
 * it from each row's summary, then builds the new indexes and a foreign key to Companies. Down
 * undoes these steps in reverse order.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210112124921_OvertimeIndex")]
    public partial class OvertimeIndex : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Down recreates this index as unique, allowing one summary per company and month
            // whatever the user.
            migrationBuilder.DropIndex(
                name: "IX_OvertimeSummaries_CompanyId_Year_Month",
                table: "OvertimeSummaries");

            // Down recreates this as unique, so only one overtime row per day existed across all
            // users.
            migrationBuilder.DropIndex(
                name: "IX_Overtimes_Day",
                table: "Overtimes");

            // A non-null column needs a default for rows already present; the update below then
            // replaces it.
            migrationBuilder.AddColumn<Guid>(
                name: "CompanyId",
                table: "Overtimes",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"));

            // Existing rows take the company of their summary, so the foreign key below finds it.
            migrationBuilder.Sql("UPDATE o SET o.[CompanyId] = s.[CompanyId] FROM [Overtimes] o INNER JOIN [OvertimeSummaries] s ON s.[Id] = o.[OvertimeSummaryId]");

            // The filter leaves rows with a null UserId outside the uniqueness check.
            migrationBuilder.CreateIndex(
                name: "IX_OvertimeSummaries_CompanyId_Year_Month_UserId",
                table: "OvertimeSummaries",
                columns: new[] { "CompanyId", "Year", "Month", "UserId" },
                unique: true,
                filter: "[UserId] IS NOT NULL");

            migrationBuilder.CreateIndex(
                name: "IX_Overtimes_CompanyId",
                table: "Overtimes",
                column: "CompanyId");

            // Allows one overtime row per day for each user within a company.
            migrationBuilder.CreateIndex(
                name: "IX_Overtimes_Day_UserId_CompanyId",
                table: "Overtimes",
                columns: new[] { "Day", "UserId", "CompanyId" },
                unique: true,
                filter: "[UserId] IS NOT NULL");

            // Added after the backfill, so existing rows already point at a company. Deleting a
            // company deletes its overtime rows.
            migrationBuilder.AddForeignKey(
                name: "FK_Overtimes_Companies_CompanyId",
                table: "Overtimes",
                column: "CompanyId",
                principalTable: "Companies",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The key goes first because the column it uses is dropped below.
            migrationBuilder.DropForeignKey(
                name: "FK_Overtimes_Companies_CompanyId",
                table: "Overtimes");

            migrationBuilder.DropIndex(
                name: "IX_OvertimeSummaries_CompanyId_Year_Month_UserId",
                table: "OvertimeSummaries");

            migrationBuilder.DropIndex(
                name: "IX_Overtimes_CompanyId",
                table: "Overtimes");

            migrationBuilder.DropIndex(
                name: "IX_Overtimes_Day_UserId_CompanyId",
                table: "Overtimes");

            migrationBuilder.DropColumn(
                name: "CompanyId",
                table: "Overtimes");

            // Recreating these unique indexes succeeds only if no two summaries share company,
            // year and month, and no two overtimes share a day.
            migrationBuilder.CreateIndex(
                name: "IX_OvertimeSummaries_CompanyId_Year_Month",
                table: "OvertimeSummaries",
                columns: new[] { "CompanyId", "Year", "Month" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Overtimes_Day",
                table: "Overtimes",
                column: "Day",
                unique: true);
        }
    }
}
