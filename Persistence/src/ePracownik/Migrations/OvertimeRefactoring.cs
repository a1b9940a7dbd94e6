/*
 * Reshapes the overtime schema in one forward step. The per-user overtime table loses its company
 * link and creation date, is emptied and renamed, gains day and hour tallies, and becomes the
 * child of a new monthly summary table. Constraints that depend on old names or on the removed
 * BillingPeriods table are dropped first. Structural changes follow, and keys, indexes and foreign
 * keys are rebuilt last under the new names. Because every overtime row is deleted, the data those
 * rows held is lost when this runs.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210112110933_OvertimeRefactoring")]
    public partial class OvertimeRefactoring : Migration
    {
        /// <summary>
        /// Steps run in sequence, and constraints and indexes on a table or column come off before
        /// it is dropped or renamed. Reordering them would make the database reject a drop that
        /// other objects still depend on.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Both outgoing keys of the old overtime table go. The user link is recreated at the
            // end as FK_Overtimes_AspNetUsers_UserId, while the company link is not recreated,
            // because the company column itself is dropped below.
            migrationBuilder.DropForeignKey(
                name: "FK_ApplicationUserOvertimes_Companies_CompanyId",
                table: "ApplicationUserOvertimes");

            migrationBuilder.DropForeignKey(
                name: "FK_ApplicationUserOvertimes_AspNetUsers_UserId",
                table: "ApplicationUserOvertimes");

            // This key must go before BillingPeriods is dropped, because the table is still
            // referenced through it.
            migrationBuilder.DropForeignKey(
                name: "FK_BillingPeriodApplicationUsers_BillingPeriods_BillingPeriodId",
                table: "BillingPeriodApplicationUsers");

            // Work times stop pointing at an overtime row; this key and its index go before the
            // OvertimeId column is dropped.
            migrationBuilder.DropForeignKey(
                name: "FK_WorkTimes_ApplicationUserOvertimes_OvertimeId",
                table: "WorkTimes");

            migrationBuilder.DropTable(
                name: "BillingPeriods");

            migrationBuilder.DropIndex(
                name: "IX_WorkTimes_OvertimeId",
                table: "WorkTimes");

            migrationBuilder.DropIndex(
                name: "IX_BillingPeriodApplicationUsers_BillingPeriodId",
                table: "BillingPeriodApplicationUsers");

            // The primary key carries the old table name, so it is dropped here and re-added as
            // PK_Overtimes on the same Id column after the rename.
            migrationBuilder.DropPrimaryKey(
                name: "PK_ApplicationUserOvertimes",
                table: "ApplicationUserOvertimes");

            migrationBuilder.DropIndex(
                name: "IX_ApplicationUserOvertimes_CompanyId",
                table: "ApplicationUserOvertimes");

            migrationBuilder.DropColumn(
                name: "OvertimeId",
                table: "WorkTimes");

            migrationBuilder.DropColumn(
                name: "BillingPeriodId",
                table: "BillingPeriodApplicationUsers");

            migrationBuilder.DropColumn(
                name: "CompanyId",
                table: "ApplicationUserOvertimes");

            migrationBuilder.DropColumn(
                name: "CreatedDate",
                table: "ApplicationUserOvertimes");

            // Clears every existing overtime row before the rename. With the table empty, the
            // defaults of the non-null columns added below fill no rows, and the unique index on
            // Day cannot fail on duplicate days already stored.
            migrationBuilder.Sql("delete from ApplicationUserOvertimes");

            migrationBuilder.RenameTable(
                name: "ApplicationUserOvertimes",
                newName: "Overtimes");

            // Only the name changes here; this step does not alter the column's type.
            migrationBuilder.RenameColumn(
                name: "MillisecondsToWork",
                table: "Overtimes",
                newName: "Schedule");

            // Keeps the existing index on UserId and gives it a name matching the new table.
            migrationBuilder.RenameIndex(
                name: "IX_ApplicationUserOvertimes_UserId",
                table: "Overtimes",
                newName: "IX_Overtimes_UserId");

            // The default satisfies the NOT NULL rule when the column is added; on the emptied
            // table it fills no rows.
            migrationBuilder.AddColumn<int>(
                name: "DaysCollected",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "DaysToCollect",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<double>(
                name: "HoursCollected",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "HoursWorked",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "OvertimeFromHolidays",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "OvertimeFromWorkedDays",
                table: "Overtimes",
                nullable: false,
                defaultValue: 0.0);

            // Nullable, so an overtime row can exist without belonging to a monthly summary.
            migrationBuilder.AddColumn<int>(
                name: "OvertimeSummaryId",
                table: "Overtimes",
                nullable: true);

            migrationBuilder.AddPrimaryKey(
                name: "PK_Overtimes",
                table: "Overtimes",
                column: "Id");

            // Holds the same tally columns as Overtimes, aggregated per company and month as the
            // unique index below enforces. Id is an SQL Server identity column, so the database
            // assigns it on insert.
            migrationBuilder.CreateTable(
                name: "OvertimeSummaries",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn),
                    UserId = table.Column<Guid>(nullable: false),
                    CompanyId = table.Column<string>(nullable: true),
                    Month = table.Column<int>(nullable: false),
                    Year = table.Column<int>(nullable: false),
                    OvertimeFromWorkedDays = table.Column<double>(nullable: false),
                    OvertimeFromHolidays = table.Column<double>(nullable: false),
                    HoursWorked = table.Column<double>(nullable: false),
                    HoursCollected = table.Column<double>(nullable: false),
                    DaysToCollect = table.Column<int>(nullable: false),
                    DaysCollected = table.Column<int>(nullable: false),
                    Schedule = table.Column<double>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_OvertimeSummaries", x => x.Id);
                    // Deleting a company cascades to its summaries. CompanyId is nullable, so a
                    // summary may also have no company.
                    table.ForeignKey(
                        name: "FK_OvertimeSummaries_Companies_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "Companies",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Restrict blocks deleting a user who still has summaries instead of removing
                    // them with the user.
                    table.ForeignKey(
                        name: "FK_OvertimeSummaries_AspNetUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // The index is unique on Day alone, not per user, so the table can hold only one
            // overtime row for a given day across all users.
            migrationBuilder.CreateIndex(
                name: "IX_Overtimes_Day",
                table: "Overtimes",
                column: "Day",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_Overtimes_OvertimeSummaryId",
                table: "Overtimes",
                column: "OvertimeSummaryId");

            migrationBuilder.CreateIndex(
                name: "IX_OvertimeSummaries_UserId",
                table: "OvertimeSummaries",
                column: "UserId");

            // CompanyId, Year and Month together are unique, so a company has at most one summary
            // per month; UserId is not part of this key.
            migrationBuilder.CreateIndex(
                name: "IX_OvertimeSummaries_CompanyId_Year_Month",
                table: "OvertimeSummaries",
                columns: new[] { "CompanyId", "Year", "Month" },
                unique: true);

            // Added only after OvertimeSummaries exists, since the key needs its principal table.
            // Restrict stops a summary from being deleted while overtime rows still point to it.
            migrationBuilder.AddForeignKey(
                name: "FK_Overtimes_OvertimeSummaries_OvertimeSummaryId",
                table: "Overtimes",
                column: "OvertimeSummaryId",
                principalTable: "OvertimeSummaries",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            // Restores the user link dropped at the start, now on the renamed table, with the same
            // Restrict rule the summaries use.
            migrationBuilder.AddForeignKey(
                name: "FK_Overtimes_AspNetUsers_UserId",
                table: "Overtimes",
                column: "UserId",
                principalTable: "AspNetUsers",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }
    }
}
