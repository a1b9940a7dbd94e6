/*
 * An Entity Framework Core migration against AppDbContext that adds a required boolean column to
 * the MigrationHelper table and removes it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20210201211939_FixHrPositionElementId")]
public partial class FixHrPositionElementId : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Because the column is non-nullable, defaultValue true fills it in for rows already in
        // the table.
        migrationBuilder.AddColumn<bool>(
            name: "FixHrPositionElementId",
            table: "MigrationHelper",
            nullable: false,
            defaultValue: true);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Reverses Up, so the column's stored values are lost on rollback.
        migrationBuilder.DropColumn(
            name: "FixHrPositionElementId",
            table: "MigrationHelper");
    }
}
