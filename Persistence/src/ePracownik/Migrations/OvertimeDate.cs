/*
 * Entity Framework Core migration that replaces the integer Year and Month columns of
 * OvertimeSummaries with one non-nullable Date column. Up empties both overtime tables before
 * changing the schema. Down restores the old columns and index but not the deleted rows.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210113174537_OvertimeDate")]
    public partial class OvertimeDate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both tables are emptied so no existing row needs a converted Date, and the unique
            // index built at the end cannot meet rows that share the default date.
            migrationBuilder.Sql(@"
delete from [dbo].[Overtimes] 
delete from [dbo].[OvertimeSummaries]
");
            // The index covers Year and Month, so it must go before those columns are dropped.
            migrationBuilder.DropIndex(
                name: "IX_OvertimeSummaries_CompanyId_Year_Month_UserId",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "Month",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "Year",
                table: "OvertimeSummaries");

            migrationBuilder.AddColumn<System.DateTime>(
                name: "Date",
                table: "OvertimeSummaries",
                nullable: false,
                defaultValue: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified));

            // The filter leaves rows with a null UserId out of the uniqueness check, so several
            // such rows may share a company and date.
            migrationBuilder.CreateIndex(
                name: "IX_OvertimeSummaries_CompanyId_Date_UserId",
                table: "OvertimeSummaries",
                columns: new string[] { "CompanyId", "Date", "UserId" },
                unique: true,
                filter: "[UserId] IS NOT NULL");
        }

        /// <summary>
        /// Rows present when Down runs get Year 0 and Month 0, so the final unique index allows
        /// only one of them per company and non-null user.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropped first because it covers the Date column removed next.
            migrationBuilder.DropIndex(
                name: "IX_OvertimeSummaries_CompanyId_Date_UserId",
                table: "OvertimeSummaries");

            migrationBuilder.DropColumn(
                name: "Date",
                table: "OvertimeSummaries");

            migrationBuilder.AddColumn<int>(
                name: "Month",
                table: "OvertimeSummaries",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "Year",
                table: "OvertimeSummaries",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.CreateIndex(
                name: "IX_OvertimeSummaries_CompanyId_Year_Month_UserId",
                table: "OvertimeSummaries",
                columns: new string[] { "CompanyId", "Year", "Month", "UserId" },
                unique: true,
                filter: "[UserId] IS NOT NULL");
        }
    }
}
