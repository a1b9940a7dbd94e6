/*
 * Entity Framework Core migration that replaces the time-valued reminder column on
 * WorkTimeConfigurations with two integer tolerance columns. Down reverses the schema change.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210618110336_OpenedWorkTimesMailReminderTolerance")]
    public partial class OpenedWorkTimesMailReminderTolerance : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The old column's values are discarded here, and nothing in this migration converts
            // them into the new tolerance columns.
            migrationBuilder.DropColumn(
                name: "OpenedWorkTimesMailReminderTime",
                table: "WorkTimeConfigurations");

            // Each row that already exists receives 0, because a non-nullable column added to a
            // filled table needs a default.
            migrationBuilder.AddColumn<int>(
                name: "OpenedWorkTimesMailReminderDayTolerance",
                table: "WorkTimeConfigurations",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "OpenedWorkTimesMailReminderScheduleTimeTolerance",
                table: "WorkTimeConfigurations",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }

        /// <summary>
        /// Undoes Up in reverse order: it removes both integer columns first, then restores the
        /// time column.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "OpenedWorkTimesMailReminderDayTolerance",
                table: "WorkTimeConfigurations");

            migrationBuilder.DropColumn(
                name: "OpenedWorkTimesMailReminderScheduleTimeTolerance",
                table: "WorkTimeConfigurations");

            // The dropped times cannot be recovered, so every row gets the zero TimeSpan, which is
            // midnight.
            migrationBuilder.AddColumn<TimeSpan>(
                name: "OpenedWorkTimesMailReminderTime",
                table: "WorkTimeConfigurations",
                type: "time",
                nullable: false,
                defaultValue: new TimeSpan(0, 0, 0, 0, 0));
        }
    }
}
