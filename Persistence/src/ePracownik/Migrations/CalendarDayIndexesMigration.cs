/*
 * Adds two indexes to the CalendarDays table: a non-unique one on (CompanyId, Day) and a unique
 * one on (CompanyId, Day, UserId). Down removes them again.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20240410102129_CalendarDayIndexesMigration")]
    public partial class CalendarDayIndexesMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateIndex(
                name: "IX_CalendarDays_CompanyId_Day",
                table: "CalendarDays",
                columns: new[] { "CompanyId", "Day" });

            // Because this index is unique, Up fails if existing rows already share a company, day
            // and user. For example, two rows for company 1, one day and user 5 would stop it.
            migrationBuilder.CreateIndex(
                name: "IX_CalendarDays_CompanyId_Day_UserId",
                table: "CalendarDays",
                columns: new[] { "CompanyId", "Day", "UserId" },
                unique: true);
        }

        /// <summary>
        /// Drops both indexes by name and leaves the table and its rows as they are.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "IX_CalendarDays_CompanyId_Day",
                table: "CalendarDays");

            migrationBuilder.DropIndex(
                name: "IX_CalendarDays_CompanyId_Day_UserId",
                table: "CalendarDays");
        }
    }
}
