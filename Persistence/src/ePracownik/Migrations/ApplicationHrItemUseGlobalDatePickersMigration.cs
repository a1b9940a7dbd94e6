/*
 * Entity Framework Core schema migration that adds a required boolean column to the Applications
 * table in Up and removes it in Down.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations;

[DbContext(typeof(Persistence.Database.AppDbContext))]
[Migration("20230302114032_ApplicationHrItemUseGlobalDatePickersMigration")]
public partial class ApplicationHrItemUseGlobalDatePickersMigration : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The column is a non-nullable bit with default value false, so rows already in the table
        // get false.
        migrationBuilder.AddColumn<bool>("ApplicationHrItemUseGlobalDatePickers", "Applications", "bit", null, null, false, null, false, false, null, null, null, null, null, null, null, null);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Dropping the column discards its stored values.
        migrationBuilder.DropColumn("ApplicationHrItemUseGlobalDatePickers", "Applications", null);
    }
}
