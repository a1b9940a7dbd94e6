/*
 * Adds six nullable binary columns to the Companies table when applied, and drops the same six
 * when reverted. Entity Framework Core calls Up on update and Down on rollback, while the
 * attributes bind the migration to AppDbContext and order it among the other migrations by its
 * identifier.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations;

[DbContext(typeof(Persistence.Database.AppDbContext))]
[Migration("20200918193640_CompanyIVPassword")]
public partial class CompanyIVPassword : Migration
{
    /// <summary>
    /// Each column is nullable, so existing Companies rows just get null and no default value is
    /// needed.
    /// </summary>
    protected override void Up(MigrationBuilder migrationBuilder) {
		// A byte[] column maps to the database provider's binary column type.
		migrationBuilder.AddColumn<byte[]>(
            name: "ErpPassword",
            table: "Companies",
            nullable: true);

        migrationBuilder.AddColumn<byte[]>(
            name: "ErpPasswordIV",
            table: "Companies",
            nullable: true);

        migrationBuilder.AddColumn<byte[]>(
            name: "ErpPasswordKey",
            table: "Companies",
            nullable: true);

        migrationBuilder.AddColumn<byte[]>(
            name: "SqlPassword",
            table: "Companies",
            nullable: true);

        migrationBuilder.AddColumn<byte[]>(
            name: "SqlPasswordIV",
            table: "Companies",
            nullable: true);

        migrationBuilder.AddColumn<byte[]>(
            name: "SqlPasswordKey",
            table: "Companies",
            nullable: true);
    }

    /// <summary>
    /// Rollback deletes all six columns, so any data stored in them is lost.
    /// </summary>
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.DropColumn(
            name: "ErpPassword",
            table: "Companies");

        migrationBuilder.DropColumn(
            name: "ErpPasswordIV",
            table: "Companies");

        migrationBuilder.DropColumn(
            name: "ErpPasswordKey",
            table: "Companies");

        migrationBuilder.DropColumn(
            name: "SqlPassword",
            table: "Companies");

        migrationBuilder.DropColumn(
            name: "SqlPasswordIV",
            table: "Companies");

        migrationBuilder.DropColumn(
            name: "SqlPasswordKey",
            table: "Companies");
    }
}
