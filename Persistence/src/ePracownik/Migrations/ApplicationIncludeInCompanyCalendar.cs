/*
 * Adds a non-null bit column IncludeInCompanyCalendar to Applications and fills it from each row's
 * ShowOnCompanyCalendar; rollback drops the column.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20260624070541_ApplicationIncludeInCompanyCalendar")]
    public partial class ApplicationIncludeInCompanyCalendar : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<bool>(
                name: "IncludeInCompanyCalendar",
                table: "Applications",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // Runs after AddColumn, so existing rows first get false from the default, then take
            // their ShowOnCompanyCalendar value.
            migrationBuilder.Sql("UPDATE Applications SET IncludeInCompanyCalendar = ShowOnCompanyCalendar");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // ShowOnCompanyCalendar is never altered, so its values survive rollback.
            migrationBuilder.DropColumn(
                name: "IncludeInCompanyCalendar",
                table: "Applications");
        }
    }
}
