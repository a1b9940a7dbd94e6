/*
 * An EF Core migration that adds a required boolean flag column to the MigrationHelper table when
 * applied, and drops it when rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20221214215817_CompanyCalendarMigratePerm")]
    public partial class CompanyCalendarMigratePerm : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, existing rows need a value, and the default of
            // true fills every one of them.
            migrationBuilder.AddColumn<bool>(
                name: "MigrateCompanyCalendarPerm",
                table: "MigrationHelper",
                type: "bit",
                nullable: false,
                defaultValue: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards whatever flag values were stored.
            migrationBuilder.DropColumn(
                name: "MigrateCompanyCalendarPerm",
                table: "MigrationHelper");
        }
    }
}
