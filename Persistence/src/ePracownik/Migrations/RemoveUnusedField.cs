/*
 * An Entity Framework Core migration that drops the integer Status column from the WorkTimes table
 * on upgrade and adds it back on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20210720150607_RemoveUnusedField")]
public partial class RemoveUnusedField : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Dropping the column discards every stored Status value.
        migrationBuilder.DropColumn(
            name: "Status",
            table: "WorkTimes");
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Existing rows get 0 here, since the values dropped by Up cannot be restored.
        migrationBuilder.AddColumn<int>(
            name: "Status",
            table: "WorkTimes",
            type: "int",
            nullable: false,
            defaultValue: 0);
    }
}
