/*
 * An Entity Framework Core migration that adds two optional integer columns to
 * WorkTimeScheduleConfigurations, indexes each one and makes each a foreign key to
 * HrComponents.Id. Down undoes this in reverse order. Up creates the columns before the indexes
 * and constraints that depend on them, and Down removes the constraints and indexes before
 * dropping the columns.
 */
#nullable disable
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable
namespace ePracownik.Migrations;

[DbContext(typeof(AppDbContext))]
[Migration("20230518141815_WorkTimeScheduleConfigurationDefaultValueMigration")]
public partial class WorkTimeScheduleConfigurationDefaultValueMigration : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Because the column is nullable, existing rows get NULL and no default value is needed
        // when it is added to a table that already has data.
        migrationBuilder.AddColumn<int>(
            name: "CardReaderDefaultValueId",
            table: "WorkTimeScheduleConfigurations",
            type: "int",
            nullable: true);

        migrationBuilder.AddColumn<int>(
            name: "CardReaderDefaultValueParentId",
            table: "WorkTimeScheduleConfigurations",
            type: "int",
            nullable: true);

        // Each foreign key column gets its own single-column index rather than sharing a composite
        // one.
        migrationBuilder.CreateIndex(
            name: "IX_WorkTimeScheduleConfigurations_CardReaderDefaultValueId",
            table: "WorkTimeScheduleConfigurations",
            column: "CardReaderDefaultValueId");

        migrationBuilder.CreateIndex(
            name: "IX_WorkTimeScheduleConfigurations_CardReaderDefaultValueParentId",
            table: "WorkTimeScheduleConfigurations",
            column: "CardReaderDefaultValueParentId");

        // No onDelete argument is given, so EF Core's default ReferentialAction.NoAction applies
        // and the database refuses to delete an HrComponents row that is still referenced here.
        migrationBuilder.AddForeignKey(
            name: "FK_WorkTimeScheduleConfigurations_HrComponents_CardReaderDefaultValueId",
            table: "WorkTimeScheduleConfigurations",
            column: "CardReaderDefaultValueId",
            principalTable: "HrComponents",
            principalColumn: "Id");

        // This is a second, independent reference to the same principal table, so the two columns
        // may point to different HrComponents rows or to the same one.
        migrationBuilder.AddForeignKey(
            name: "FK_WorkTimeScheduleConfigurations_HrComponents_CardReaderDefaultValueParentId",
            table: "WorkTimeScheduleConfigurations",
            column: "CardReaderDefaultValueParentId",
            principalTable: "HrComponents",
            principalColumn: "Id");
    }

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // The constraints are dropped first because neither their indexes nor their columns can be
        // removed while a foreign key still uses them.
        migrationBuilder.DropForeignKey(
            name: "FK_WorkTimeScheduleConfigurations_HrComponents_CardReaderDefaultValueId",
            table: "WorkTimeScheduleConfigurations");

        migrationBuilder.DropForeignKey(
            name: "FK_WorkTimeScheduleConfigurations_HrComponents_CardReaderDefaultValueParentId",
            table: "WorkTimeScheduleConfigurations");

        migrationBuilder.DropIndex(
            name: "IX_WorkTimeScheduleConfigurations_CardReaderDefaultValueId",
            table: "WorkTimeScheduleConfigurations");

        migrationBuilder.DropIndex(
            name: "IX_WorkTimeScheduleConfigurations_CardReaderDefaultValueParentId",
            table: "WorkTimeScheduleConfigurations");

        // The columns are dropped last, once nothing depends on them.
        migrationBuilder.DropColumn(
            name: "CardReaderDefaultValueId",
            table: "WorkTimeScheduleConfigurations");

        migrationBuilder.DropColumn(
            name: "CardReaderDefaultValueParentId",
            table: "WorkTimeScheduleConfigurations");
    }
}
