/*
 * Adds a nullable integer AttributeParentId column to the HrComponents table of AppDbContext, and
 * drops it again when the migration is rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20250522121916_HrVirtualComponentsAttributeParentIdMigration")]
public partial class HrVirtualComponentsAttributeParentIdMigration : Migration
{

    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Nullable, so existing rows get NULL and need no default value.
        migrationBuilder.AddColumn<int>(
            name: "AttributeParentId",
            table: "HrComponents",
            type: "int",
            nullable: true);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Rolling back discards any values stored in this column.
        migrationBuilder.DropColumn(
            name: "AttributeParentId",
            table: "HrComponents");
    }

}
