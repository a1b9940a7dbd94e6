/*
 * Adds two optional links from rows of WorkTimeScheduleConfigurationElementRestrictionPatterns to
 * rows of HrComponents, each made of a nullable int column, an index and a foreign key on Id. Up
 * builds the columns first, then the indexes and constraints that depend on them. Down removes the
 * same objects in reverse dependency order, so applying Down after Up leaves the table's schema as
 * it was before.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210614135439_WorkTimeScheduleConfigurationElementRestrictionPatternMemberModel")]
    public partial class WorkTimeScheduleConfigurationElementRestrictionPatternMemberModel : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both columns are nullable, so existing rows stay valid with NULL and need no default
            // value or backfill.
            migrationBuilder.AddColumn<int>(
                name: "DestinationModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "MemberModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns",
                type: "int",
                nullable: true);

            // One index per foreign key column lets lookups and the constraint checks on the
            // HrComponents side find matching pattern rows without scanning the table.
            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionPatterns_DestinationModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns",
                column: "DestinationModelId");

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionPatterns_MemberModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns",
                column: "MemberModelId");

            // Restrict blocks deleting an HrComponents row while any pattern row still points at
            // it through this column. It does not null the column or delete the pattern rows.
            migrationBuilder.AddForeignKey(
                name: "FK_WorkTimeScheduleConfigurationElementRestrictionPatterns_HrComponents_DestinationModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns",
                column: "DestinationModelId",
                principalTable: "HrComponents",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(
                name: "FK_WorkTimeScheduleConfigurationElementRestrictionPatterns_HrComponents_MemberModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns",
                column: "MemberModelId",
                principalTable: "HrComponents",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }

        /// <summary>
        /// Every name here must match the one used in Up exactly, or the drop targets an object
        /// that does not exist and the rollback fails.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign keys go first because they depend on the columns and may rely on the
            // indexes.
            migrationBuilder.DropForeignKey(
                name: "FK_WorkTimeScheduleConfigurationElementRestrictionPatterns_HrComponents_DestinationModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns");

            migrationBuilder.DropForeignKey(
                name: "FK_WorkTimeScheduleConfigurationElementRestrictionPatterns_HrComponents_MemberModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns");

            migrationBuilder.DropIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionPatterns_DestinationModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns");

            migrationBuilder.DropIndex(
                name: "IX_WorkTimeScheduleConfigurationElementRestrictionPatterns_MemberModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns");

            // Dropping the columns also discards any values stored in them, and Up cannot restore
            // those values.
            migrationBuilder.DropColumn(
                name: "DestinationModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns");

            migrationBuilder.DropColumn(
                name: "MemberModelId",
                table: "WorkTimeScheduleConfigurationElementRestrictionPatterns");
        }
    }
}
