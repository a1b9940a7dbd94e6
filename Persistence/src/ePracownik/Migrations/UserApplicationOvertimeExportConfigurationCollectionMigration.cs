/*
 * Re-keys the UserApplicationOvertimeExportConfigurations table on a generated Id instead of
 * CompanyId, so one company can hold several rows, and adds a nullable Order column. Up swaps the
 * key and indexes CompanyId. Down restores the CompanyId key and removes both new columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250908072455_UserApplicationOvertimeExportConfigurationCollectionMigration")]
    public partial class UserApplicationOvertimeExportConfigurationCollectionMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A table can have only one primary key, so the key on CompanyId must be dropped
            // before Id can become the key.
            migrationBuilder.DropPrimaryKey(
                name: "PK_UserApplicationOvertimeExportConfigurations",
                table: "UserApplicationOvertimeExportConfigurations");

            // The table already holds a nullable, unkeyed Id column; it gives way to the identity
            // column below.
            migrationBuilder.DropColumn(
                name: "Id",
                table: "UserApplicationOvertimeExportConfigurations");

            // SQL Server fills identity values for rows already in the table, starting at 1 and
            // stepping by 1, so three existing rows get distinct Ids such as 1, 2 and 3, and the
            // key below can be created.
            migrationBuilder.AddColumn<int>(
                name: "Id",
                table: "UserApplicationOvertimeExportConfigurations",
                type: "int",
                nullable: false,
                defaultValue: 0)
                .Annotation("SqlServer:Identity", "1, 1");

            // Existing rows get NULL here.
            migrationBuilder.AddColumn<int>(
                name: "Order",
                table: "UserApplicationOvertimeExportConfigurations",
                type: "int",
                nullable: true);

            migrationBuilder.AddPrimaryKey(
                name: "PK_UserApplicationOvertimeExportConfigurations",
                table: "UserApplicationOvertimeExportConfigurations",
                column: "Id");

            // CompanyId is no longer the key, so it gets its own non-unique index, and several
            // rows may share one CompanyId.
            migrationBuilder.CreateIndex(
                name: "IX_UserApplicationOvertimeExportConfigurations_CompanyId",
                table: "UserApplicationOvertimeExportConfigurations",
                column: "CompanyId");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropPrimaryKey(
                name: "PK_UserApplicationOvertimeExportConfigurations",
                table: "UserApplicationOvertimeExportConfigurations");

            migrationBuilder.DropIndex(
                name: "IX_UserApplicationOvertimeExportConfigurations_CompanyId",
                table: "UserApplicationOvertimeExportConfigurations");

            // Dropping the identity Id discards every value generated in Up.
            migrationBuilder.DropColumn(
                name: "Id",
                table: "UserApplicationOvertimeExportConfigurations");

            // The earlier nullable, unkeyed Id column comes back empty.
            migrationBuilder.AddColumn<int>(
                name: "Id",
                table: "UserApplicationOvertimeExportConfigurations",
                type: "int",
                nullable: true);

            migrationBuilder.DropColumn(
                name: "Order",
                table: "UserApplicationOvertimeExportConfigurations");

            // Keying on CompanyId needs every row to have a distinct, non-null CompanyId, so this
            // step fails if any two rows share one.
            migrationBuilder.AddPrimaryKey(
                name: "PK_UserApplicationOvertimeExportConfigurations",
                table: "UserApplicationOvertimeExportConfigurations",
                column: "CompanyId");
        }
    }
}
