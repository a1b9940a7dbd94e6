/*
 * Reshapes how job schedules are stored in an EF Core migration against SQL Server. Up empties
 * Jobs, drops its per-field schedule columns, renames Cron to StartDay, adds EndDay, Period and
 * Repeat, and moves Day/Month entries into a new JobCrons child table keyed by JobId. Down
 * restores the old column layout in reverse order but cannot restore the deleted rows.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Persistence.Database;
#nullable disable
namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201127112550_JobCrons")]
    public partial class JobCrons : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every Jobs row is removed before the columns change, so no existing schedule has to
            // be converted into the new shape.
            migrationBuilder.Sql("delete from Jobs");

            migrationBuilder.DropColumn(
                name: "Day",
                table: "Jobs");

            migrationBuilder.DropColumn(
                name: "DayOfWeek",
                table: "Jobs");

            migrationBuilder.DropColumn(
                name: "Guid",
                table: "Jobs");

            migrationBuilder.DropColumn(
                name: "Hour",
                table: "Jobs");

            migrationBuilder.DropColumn(
                name: "Minute",
                table: "Jobs");

            migrationBuilder.DropColumn(
                name: "Month",
                table: "Jobs");

            // RenameColumn only renames, so the column keeps its type; because Jobs was just
            // emptied, no old Cron value ends up in StartDay.
            migrationBuilder.RenameColumn(
                name: "Cron",
                table: "Jobs",
                newName: "StartDay");

            // The default of 0 is what a non-nullable column needs when added to a table; here the
            // table is empty, so it fills no rows now.
            migrationBuilder.AddColumn<int>(
                name: "EndDay",
                table: "Jobs",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "Period",
                table: "Jobs",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "Repeat",
                table: "Jobs",
                nullable: false,
                defaultValue: 0);

            // Each job can own many JobCrons rows, each pairing a Day with a Month, which is
            // stored as a string here.
            migrationBuilder.CreateTable(
                name: "JobCrons",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", SqlServerValueGenerationStrategy.IdentityColumn),
                    Day = table.Column<int>(nullable: false),
                    JobId = table.Column<Guid>(nullable: false),
                    Month = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_JobCrons", x => x.Id);
                    // Cascade delete means deleting a job also deletes its JobCrons rows.
                    table.ForeignKey(
                        name: "FK_JobCrons_Jobs_JobId",
                        column: x => x.JobId,
                        principalTable: "Jobs",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The index on JobId speeds up finding a job's entries and the cascade delete on the
            // foreign key.
            migrationBuilder.CreateIndex(
                name: "IX_JobCrons_JobId",
                table: "JobCrons",
                column: "JobId");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping JobCrons discards all of its entries; they are not copied back into Jobs.
            migrationBuilder.DropTable(
                name: "JobCrons");

            migrationBuilder.DropColumn(
                name: "EndDay",
                table: "Jobs");

            migrationBuilder.DropColumn(
                name: "Period",
                table: "Jobs");

            migrationBuilder.DropColumn(
                name: "Repeat",
                table: "Jobs");

            migrationBuilder.RenameColumn(
                name: "StartDay",
                table: "Jobs",
                newName: "Cron");

            // The restored schedule columns are nullable, so jobs created after Up come back with
            // nulls here rather than defaults.
            migrationBuilder.AddColumn<int>(
                name: "Day",
                table: "Jobs",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "DayOfWeek",
                table: "Jobs",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "Guid",
                table: "Jobs",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"));

            migrationBuilder.AddColumn<int>(
                name: "Hour",
                table: "Jobs",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Minute",
                table: "Jobs",
                nullable: true);

            // Month returns as an int column, although JobCrons stored Month as a string.
            migrationBuilder.AddColumn<int>(
                name: "Month",
                table: "Jobs",
                nullable: true);
        }
    }
}
