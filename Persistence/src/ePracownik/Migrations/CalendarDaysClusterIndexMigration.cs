/*
 * Moves the clustered index of CalendarDays from the Id primary key to the (CompanyId, Day) index,
 * and Down moves it back. Up drops the key and both indexes first. Only then does it re-add the
 * key as nonclustered and add the clustered composite index, because SQL Server allows only one
 * clustered index per table.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20260311061847_CalendarDaysClusterIndexMigration")]
    public partial class CalendarDaysClusterIndexMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The key is dropped first because it currently holds the clustered slot.
            migrationBuilder.DropPrimaryKey(
                name: "PK_CalendarDays",
                table: "CalendarDays");

            // This index is not recreated in Up; the composite index leads with CompanyId and also
            // serves lookups on CompanyId alone.
            migrationBuilder.DropIndex(
                name: "IX_CalendarDays_CompanyId",
                table: "CalendarDays");

            migrationBuilder.DropIndex(
                name: "IX_CalendarDays_CompanyId_Day",
                table: "CalendarDays");

            // Marked nonclustered so Id stays unique without taking the clustered slot.
            migrationBuilder.AddPrimaryKey(
                name: "PK_CalendarDays",
                table: "CalendarDays",
                column: "Id")
                .Annotation("SqlServer:Clustered", false);

            // Rows are now stored in CompanyId, then Day order.
            migrationBuilder.CreateIndex(
                name: "IX_CalendarDays_CompanyId_Day",
                table: "CalendarDays",
                columns: new[] { "CompanyId", "Day" })
                .Annotation("SqlServer:Clustered", true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropPrimaryKey(
                name: "PK_CalendarDays",
                table: "CalendarDays");

            migrationBuilder.DropIndex(
                name: "IX_CalendarDays_CompanyId_Day",
                table: "CalendarDays");

            // With no clustering annotation, SQL Server makes the primary key clustered again by
            // default.
            migrationBuilder.AddPrimaryKey(
                name: "PK_CalendarDays",
                table: "CalendarDays",
                column: "Id");

            migrationBuilder.CreateIndex(
                name: "IX_CalendarDays_CompanyId",
                table: "CalendarDays",
                column: "CompanyId");

            migrationBuilder.CreateIndex(
                name: "IX_CalendarDays_CompanyId_Day",
                table: "CalendarDays",
                columns: new[] { "CompanyId", "Day" });
        }
    }
}
