/*
 * Entity Framework Core migration that adds two nullable integer columns to the Companies table in
 * Up and drops the same two columns in Down, so rolling back reverses the change exactly.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20250528121541_UniKdExportRcpNumberCompanySettingMigration")]
public partial class UniKdExportRcpNumberCompanySettingMigration : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Both columns are nullable, so existing Companies rows receive NULL and no default value
        // is required.
        migrationBuilder.AddColumn<int>(
            name: "UniKdExportRcpNumberId",
            table: "Companies",
            type: "int",
            nullable: true);

        migrationBuilder.AddColumn<int>(
            name: "UniKdExportRcpNumberParentId",
            table: "Companies",
            type: "int",
            nullable: true);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Dropping the columns discards any values stored in them since Up ran.
        migrationBuilder.DropColumn(
            name: "UniKdExportRcpNumberId",
            table: "Companies");

        migrationBuilder.DropColumn(
            name: "UniKdExportRcpNumberParentId",
            table: "Companies");
    }
}
