/*
 * Entity Framework Core migration that adds a non-nullable boolean column, RenameSagePermissions,
 * to the MigrationHelper table and drops it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20210420081214_RenameSagePerms")]
public partial class RenameSagePerms : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The default of true fills every existing row, which a non-nullable column requires.
        migrationBuilder.AddColumn<bool>(
            name: "RenameSagePermissions",
            table: "MigrationHelper",
            nullable: false,
            defaultValue: true);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Rolling back discards whatever values the column held.
        migrationBuilder.DropColumn(
            name: "RenameSagePermissions",
            table: "MigrationHelper");
    }
}
