/*
 * Adds a non-nullable boolean flag column to the MigrationHelper table when the migration is
 * applied, and drops that column when it is rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations;

/// <inheritdoc />
[DbContext(typeof(AppDbContext))]
[Migration("20210222095228_FixUserApplicationTimeTotalHours")]
public partial class FixUserApplicationTimeTotalHours : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The true default fills this flag on every existing MigrationHelper row, so those rows
        // meet the non-null rule.
        migrationBuilder.AddColumn<bool>(
            name: "FixUserApplicationTimeTotalHours", 
            table: "MigrationHelper",
            nullable: false,
            defaultValue: true);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Rolling back discards the flag's stored values along with the column.
        migrationBuilder.DropColumn(
            name: "FixUserApplicationTimeTotalHours",
            table: "MigrationHelper");
    }
}
