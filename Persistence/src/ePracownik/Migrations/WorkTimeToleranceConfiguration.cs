/*
 * An Entity Framework Core migration for AppDbContext that adds five work-time tolerance settings
 * as columns of the Companies table in Up and removes the same five in Down. Entity Framework runs
 * Up when moving the schema forward past this migration and Down when rolling back to the one
 * before it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210227184309_WorkTimeToleranceConfiguration")]
    public partial class WorkTimeToleranceConfiguration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Non-nullable bool columns need a default so rows already in Companies can be filled,
            // so each existing company starts with this setting and the two other flags set to
            // false.
            migrationBuilder.AddColumn<bool>(
                name: "WorkTimeToleranceDefaultTypeEnabled",
                table: "Companies",
                nullable: false,
                defaultValue: false);

            // Both element id columns are nullable ints with no default, so existing rows simply
            // hold null in them.
            migrationBuilder.AddColumn<int>(
                name: "WorkTimeToleranceEntranceElementId",
                table: "Companies",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "WorkTimeToleranceExitElementId",
                table: "Companies",
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "WorkTimeTolerancePresenceTypeEnabled",
                table: "Companies",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "WorkTimeToleranceRemoteWorkTypeEnabled",
                table: "Companies",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the columns discards any values stored in them, and running Up again brings
            // back only the columns with their defaults.
            migrationBuilder.DropColumn(
                name: "WorkTimeToleranceDefaultTypeEnabled",
                table: "Companies");

            migrationBuilder.DropColumn(
                name: "WorkTimeToleranceEntranceElementId",
                table: "Companies");

            migrationBuilder.DropColumn(
                name: "WorkTimeToleranceExitElementId",
                table: "Companies");

            migrationBuilder.DropColumn(
                name: "WorkTimeTolerancePresenceTypeEnabled",
                table: "Companies");

            migrationBuilder.DropColumn(
                name: "WorkTimeToleranceRemoteWorkTypeEnabled",
                table: "Companies");
        }
    }
}
