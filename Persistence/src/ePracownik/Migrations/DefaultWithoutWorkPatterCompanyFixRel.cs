/*
 * Repoints the foreign key from Companies to PatternPeriods from the column
 * DefaultPeriodWithoutWorkPatterId1 onto DefaultPeriodWithoutWorkPatterId. Up removes the
 * constraint, index and column for the Id1 column, then indexes and constrains the existing Id
 * column, and Down undoes each step in reverse order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230713204025_DefaultWithoutWorkPatterCompanyFixRel")]
    public partial class DefaultWithoutWorkPatterCompanyFixRel : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The constraint and index are dropped first, because the column cannot be dropped
            // while they still refer to it.
            migrationBuilder.DropForeignKey(
                name: "FK_Companies_PatternPeriods_DefaultPeriodWithoutWorkPatterId1",
                table: "Companies");

            migrationBuilder.DropIndex(
                name: "IX_Companies_DefaultPeriodWithoutWorkPatterId1",
                table: "Companies");

            // Values held in this column are discarded, since nothing copies them into
            // DefaultPeriodWithoutWorkPatterId.
            migrationBuilder.DropColumn(
                name: "DefaultPeriodWithoutWorkPatterId1",
                table: "Companies");

            // DefaultPeriodWithoutWorkPatterId must already exist on Companies, because this
            // migration only indexes and constrains it.
            migrationBuilder.CreateIndex(
                name: "IX_Companies_DefaultPeriodWithoutWorkPatterId",
                table: "Companies",
                column: "DefaultPeriodWithoutWorkPatterId");

            // With NoAction, the database rejects deleting a PatternPeriods row that a company
            // still references, instead of cascading the delete.
            migrationBuilder.AddForeignKey(
                name: "FK_Companies_PatternPeriods_DefaultPeriodWithoutWorkPatterId",
                table: "Companies",
                column: "DefaultPeriodWithoutWorkPatterId",
                principalTable: "PatternPeriods",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_Companies_PatternPeriods_DefaultPeriodWithoutWorkPatterId",
                table: "Companies");

            migrationBuilder.DropIndex(
                name: "IX_Companies_DefaultPeriodWithoutWorkPatterId",
                table: "Companies");

            // The column comes back as an empty nullable int, so values dropped by Up are not
            // recovered.
            migrationBuilder.AddColumn<int>(
                name: "DefaultPeriodWithoutWorkPatterId1",
                table: "Companies",
                type: "int",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_Companies_DefaultPeriodWithoutWorkPatterId1",
                table: "Companies",
                column: "DefaultPeriodWithoutWorkPatterId1");

            migrationBuilder.AddForeignKey(
                name: "FK_Companies_PatternPeriods_DefaultPeriodWithoutWorkPatterId1",
                table: "Companies",
                column: "DefaultPeriodWithoutWorkPatterId1",
                principalTable: "PatternPeriods",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);
        }
    }
}
