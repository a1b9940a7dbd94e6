/*
 * Adds to the Companies table an optional integer reference to a PatternPeriods row, with an index
 * and a foreign key, and removes all three on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230713150712_DefaultWithoutWorkPatterCompany")]
    public partial class DefaultWithoutWorkPatterCompany : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing company rows receive NULL and need no default value.
            migrationBuilder.AddColumn<int>(
                name: "DefaultPeriodWithoutWorkPatterId1",
                table: "Companies",
                type: "int",
                nullable: true);

            // Indexes the column the foreign key below uses, so lookups and joins on it need no
            // table scan.
            migrationBuilder.CreateIndex(
                name: "IX_Companies_DefaultPeriodWithoutWorkPatterId1",
                table: "Companies",
                column: "DefaultPeriodWithoutWorkPatterId1");

            // No onDelete is given, so the referential action stays at the builder's default of
            // NoAction.
            migrationBuilder.AddForeignKey(
                name: "FK_Companies_PatternPeriods_DefaultPeriodWithoutWorkPatterId1",
                table: "Companies",
                column: "DefaultPeriodWithoutWorkPatterId1",
                principalTable: "PatternPeriods",
                principalColumn: "Id");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down reverses Up's order: the constraint goes first, since the column cannot be
            // dropped while the key still references it.
            migrationBuilder.DropForeignKey(
                name: "FK_Companies_PatternPeriods_DefaultPeriodWithoutWorkPatterId1",
                table: "Companies");

            migrationBuilder.DropIndex(
                name: "IX_Companies_DefaultPeriodWithoutWorkPatterId1",
                table: "Companies");

            migrationBuilder.DropColumn(
                name: "DefaultPeriodWithoutWorkPatterId1",
                table: "Companies");
        }
    }
}
