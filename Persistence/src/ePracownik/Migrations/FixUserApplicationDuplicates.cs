/*
 * An EF Core migration that adds a non-nullable boolean column to the MigrationHelper table, and a
 * Down step that reverses it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations;

[DbContext(typeof(Persistence.Database.AppDbContext))]
[Migration("20201202155944_FixUserApplicationDuplicates")]
public partial class FixUserApplicationDuplicates : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Existing rows get true, because a non-nullable column must be given a value for every
        // row.
        migrationBuilder.AddColumn<bool>(
            name: "FixUserApplicationDuplicates",
            table: "MigrationHelper",
            nullable: false,
            defaultValue: true
        );
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Reverting drops the column along with every stored value.
        migrationBuilder.DropColumn(name: "FixUserApplicationDuplicates", table: "MigrationHelper");
    }
}
