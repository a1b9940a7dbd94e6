/*
 * Entity Framework Core migration that adds two nullable text columns, EndDateName and
 * StartDateName, to the HrComponents table, and removes both again when rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace ePracownik.Migrations;

/// <inheritdoc />
[DbContext(typeof(AppDbContext))]
[Migration("20230706084637_StartEndDateName_hrComponents")]
public partial class StartEndDateName_hrComponents : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The column is nullable with no default, so rows already in the table get null here
        // rather than failing the schema change.
        migrationBuilder.AddColumn<string>(
            name: "EndDateName",
            table: "HrComponents",
            type: "nvarchar(max)",
            nullable: true);

        migrationBuilder.AddColumn<string>(
            name: "StartDateName",
            table: "HrComponents",
            type: "nvarchar(max)",
            nullable: true);
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Dropping these columns discards any values stored in them since Up ran.
        migrationBuilder.DropColumn(
            name: "EndDateName",
            table: "HrComponents");

        migrationBuilder.DropColumn(
            name: "StartDateName",
            table: "HrComponents");
    }
}
