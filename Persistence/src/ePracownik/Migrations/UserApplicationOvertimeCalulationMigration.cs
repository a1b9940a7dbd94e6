/*
 * Schema migration that adds an overtime calculation type to company overtime configurations and
 * creates two tables tied to user applications: one holding a per-application overtime balance,
 * the other linking a requesting overtime application to the application that collects it. Up
 * creates the tables and their indexes after the new column, and Down removes them in reverse
 * before dropping the column.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250205094926_UserApplicationOvertimeCalulationMigration")]
    public partial class UserApplicationOvertimeCalulationMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so every existing configuration row receives 0 as its
            // calculation type when this runs.
            migrationBuilder.AddColumn<int>(
                name: "CalculationType",
                table: "CompanyOvertimeConfigurations",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // The rowversion column is filled and changed by SQL Server on every row update, which
            // EF Core can use as a concurrency token for balance edits.
            migrationBuilder.CreateTable(
                name: "UserApplicationOvertimeBalances",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    FullUserApplicationOvertimeBalance = table.Column<int>(type: "int", nullable: false),
                    UserApplicationId = table.Column<int>(type: "int", nullable: false),
                    FullUserApplicationOvertimeTimeSpanBalance = table.Column<TimeSpan>(type: "time", nullable: false),
                    AdvancedUserApplicationOvertimeTimeSpanBalance = table.Column<TimeSpan>(type: "time", nullable: false),
                    BasicUserApplicationOvertimeTimeSpanBalance = table.Column<TimeSpan>(type: "time", nullable: false),
                    UserApplicationOvertimeTimeSpanBalance = table.Column<TimeSpan>(type: "time", nullable: false),
                    rowversion = table.Column<byte[]>(type: "rowversion", rowVersion: true, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UserApplicationOvertimeBalances", x => x.Id);
                    // Cascade delete removes an application's balance row when the application
                    // itself is deleted.
                    table.ForeignKey(
                        name: "FK_UserApplicationOvertimeBalances_UserApplications_UserApplicationId",
                        column: x => x.UserApplicationId,
                        principalTable: "UserApplications",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each row references UserApplications twice: once as the overtime request and once as
            // the collecting application.
            migrationBuilder.CreateTable(
                name: "UserApplicationOvertimeCollects",
                columns: table => new
                {
                    FullUserApplicationOvertimeCollect = table.Column<int>(type: "int", nullable: false),
                    UserRequestOvertimeApplicationId = table.Column<int>(type: "int", nullable: false),
                    CollectingUserApplicationId = table.Column<int>(type: "int", nullable: false),
                    FullUserApplicationOvertimeCollectTimeSpan = table.Column<TimeSpan>(type: "time", nullable: false),
                    BasicUserApplicationOvertimeCollectTimeSpan = table.Column<TimeSpan>(type: "time", nullable: false),
                    IsCollectedByHours = table.Column<bool>(type: "bit", nullable: true)
                },
                constraints: table =>
                {
                    // No onDelete is given, so the migration builder uses no action: deleting an
                    // application still referenced here as collector fails until these rows are
                    // removed.
                    table.ForeignKey(
                        name: "FK_UserApplicationOvertimeCollects_UserApplications_CollectingUserApplicationId",
                        column: x => x.CollectingUserApplicationId,
                        principalTable: "UserApplications",
                        principalColumn: "Id");
                    // Same no-action rule applies to the requesting application reference.
                    table.ForeignKey(
                        name: "FK_UserApplicationOvertimeCollects_UserApplications_UserRequestOvertimeApplicationId",
                        column: x => x.UserRequestOvertimeApplicationId,
                        principalTable: "UserApplications",
                        principalColumn: "Id");
                });

            // Unique, so each user application can have at most one balance row; inserting a
            // second balance for the same application is rejected by the database.
            migrationBuilder.CreateIndex(
                name: "IX_UserApplicationOvertimeBalances_UserApplicationId",
                table: "UserApplicationOvertimeBalances",
                column: "UserApplicationId",
                unique: true);

            // Non-unique index, so one collecting application may appear in many collect rows.
            migrationBuilder.CreateIndex(
                name: "IX_UserApplicationOvertimeCollects_CollectingUserApplicationId",
                table: "UserApplicationOvertimeCollects",
                column: "CollectingUserApplicationId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping these tables discards all balance and collect data they hold.
            migrationBuilder.DropTable(
                name: "UserApplicationOvertimeCollects");

            // Neither table references the other, so their drop order does not matter; both go
            // before the column drop only to mirror Up in reverse.
            migrationBuilder.DropTable(
                name: "UserApplicationOvertimeBalances");

            // Removing the column loses each configuration's stored calculation type; re-applying
            // Up resets all rows to 0.
            migrationBuilder.DropColumn(
                name: "CalculationType",
                table: "CompanyOvertimeConfigurations");
        }
    }
}
