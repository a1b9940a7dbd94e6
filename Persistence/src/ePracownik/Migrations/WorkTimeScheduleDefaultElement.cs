/*
 * Adds two optional references from WorkTimeScheduleConfigurationElements rows to HrComponents
 * rows, one named for a default element and one for its parent. Up creates each nullable int
 * column, indexes it, then ties it to HrComponents.Id with a foreign key. Down undoes the same
 * schema in reverse dependency order: foreign keys first, then indexes, then columns.
 */
namespace ePracownik.Migrations;

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

using Persistence.Database;

[DbContext(typeof(AppDbContext))]
[Migration("20220125092431_WorkTimeScheduleDefaultElement")]
public partial class WorkTimeScheduleDefaultElement : Migration
{
    /// <summary>
    /// Steps run in dependency order: columns must exist before they can be indexed or constrained.
    /// </summary>
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Nullable, so existing rows are filled with NULL and stay valid without needing a
        // matching HrComponents row.
        migrationBuilder.AddColumn<int>(
            name: "DefaultValueElementId",
            table: "WorkTimeScheduleConfigurationElements",
            type: "int",
            nullable: true);

        migrationBuilder.AddColumn<int>(
            name: "DefaultValueParentId",
            table: "WorkTimeScheduleConfigurationElements",
            type: "int",
            nullable: true);

        // One index per new column, named after it, so lookups through each reference do not scan
        // the whole table.
        migrationBuilder.CreateIndex(
            name: "IX_WorkTimeScheduleConfigurationElements_DefaultValueElementId",
            table: "WorkTimeScheduleConfigurationElements",
            column: "DefaultValueElementId");

        migrationBuilder.CreateIndex(
            name: "IX_WorkTimeScheduleConfigurationElements_DefaultValueParentId",
            table: "WorkTimeScheduleConfigurationElements",
            column: "DefaultValueParentId");

        // Restrict makes the database reject deleting an HrComponents row while any element still
        // points to it through this column; the rows are not deleted along with it.
        migrationBuilder.AddForeignKey(
            name: "FK_WorkTimeScheduleConfigurationElements_HrComponents_DefaultValueElementId",
            table: "WorkTimeScheduleConfigurationElements",
            column: "DefaultValueElementId",
            principalTable: "HrComponents",
            principalColumn: "Id",
            onDelete: ReferentialAction.Restrict);

        migrationBuilder.AddForeignKey(
            name: "FK_WorkTimeScheduleConfigurationElements_HrComponents_DefaultValueParentId",
            table: "WorkTimeScheduleConfigurationElements",
            column: "DefaultValueParentId",
            principalTable: "HrComponents",
            principalColumn: "Id",
            onDelete: ReferentialAction.Restrict);
    }

    /// <summary>
    /// Mirrors Up backwards, so constraints and indexes are gone before the columns they depend on
    /// are dropped.
    /// </summary>
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.DropForeignKey(
            name: "FK_WorkTimeScheduleConfigurationElements_HrComponents_DefaultValueElementId",
            table: "WorkTimeScheduleConfigurationElements");

        migrationBuilder.DropForeignKey(
            name: "FK_WorkTimeScheduleConfigurationElements_HrComponents_DefaultValueParentId",
            table: "WorkTimeScheduleConfigurationElements");

        migrationBuilder.DropIndex(
            name: "IX_WorkTimeScheduleConfigurationElements_DefaultValueElementId",
            table: "WorkTimeScheduleConfigurationElements");

        migrationBuilder.DropIndex(
            name: "IX_WorkTimeScheduleConfigurationElements_DefaultValueParentId",
            table: "WorkTimeScheduleConfigurationElements");

        // Dropping the columns discards any stored default references; rerunning Up restores only
        // empty columns.
        migrationBuilder.DropColumn(
            name: "DefaultValueElementId",
            table: "WorkTimeScheduleConfigurationElements");

        migrationBuilder.DropColumn(
            name: "DefaultValueParentId",
            table: "WorkTimeScheduleConfigurationElements");
    }
}
