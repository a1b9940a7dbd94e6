/*
 * Schema migration for the EntityTimePresences table in the Dbo schema, bound to AppDbContext. Up
 * adds a nullable user reference column, two performance-unit decimals and a Mode string, then
 * builds two indexes and a foreign key from the new column to AspNetUsers.Id. Down undoes these in
 * dependency order: the foreign key first, then the indexes, then the columns.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20260311123430_PresenceSmartEntranceModeMigration")]
    public partial class PresenceSmartEntranceModeMigration : Migration
    {
        /// <summary>
        /// Columns are added before the indexes and the foreign key because both refer to columns
        /// that must already exist.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows need no value and the foreign key added below does not
            // reject them.
            migrationBuilder.AddColumn<long>(
                name: "EmployeeUserId1",
                schema: "Dbo",
                table: "EntityTimePresences",
                type: "bigint",
                nullable: true);

            // decimal(4,2) keeps four digits with two after the point, so the largest value is
            // 99.99; existing rows get 0.
            migrationBuilder.AddColumn<decimal>(
                name: "FinalPerformanceUnits",
                schema: "Dbo",
                table: "EntityTimePresences",
                type: "decimal(4,2)",
                nullable: false,
                defaultValue: 0m);

            // Non-nullable with a default, so every existing row is filled with IN when the column
            // is created.
            migrationBuilder.AddColumn<string>(
                name: "Mode",
                schema: "Dbo",
                table: "EntityTimePresences",
                type: "VARCHAR(30)",
                nullable: false,
                defaultValue: "IN");

            migrationBuilder.AddColumn<decimal>(
                name: "StandardPerformanceUnits",
                schema: "Dbo",
                table: "EntityTimePresences",
                type: "decimal(4,2)",
                nullable: false,
                defaultValue: 0m);

            // The key order is EmployeeUserId first, then Id, so it serves queries that filter on
            // the user before Id.
            migrationBuilder.CreateIndex(
                name: "IX_EntityTimePresences_EmployeeUserId_Id",
                table: "EntityTimePresences",
                columns: new[] { "EmployeeUserId", "Id" });

            // Indexes the foreign key column used below.
            migrationBuilder.CreateIndex(
                name: "IX_EntityTimePresences_EmployeeUserId1",
                schema: "Dbo",
                table: "EntityTimePresences",
                column: "EmployeeUserId1");

            migrationBuilder.AddForeignKey(
                name: "FK_EntityTimePresences_AspNetUsers_EmployeeUserId1",
                schema: "Dbo",
                table: "EntityTimePresences",
                column: "EmployeeUserId1",
                principalTable: "AspNetUsers",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The constraint goes first because its column cannot be dropped while the constraint
            // still references it.
            migrationBuilder.DropForeignKey(
                name: "FK_EntityTimePresences_AspNetUsers_EmployeeUserId1",
                schema: "Dbo",
                table: "EntityTimePresences");

            migrationBuilder.DropIndex(
                name: "IX_EntityTimePresences_EmployeeUserId_Id",
                table: "EntityTimePresences");

            migrationBuilder.DropIndex(
                name: "IX_EntityTimePresences_EmployeeUserId1",
                schema: "Dbo",
                table: "EntityTimePresences");

            // Dropping columns discards their data, so rolling back loses any values written since
            // Up ran.
            migrationBuilder.DropColumn(
                name: "EmployeeUserId1",
                schema: "Dbo",
                table: "EntityTimePresences");

            migrationBuilder.DropColumn(
                name: "FinalPerformanceUnits",
                schema: "Dbo",
                table: "EntityTimePresences");

            migrationBuilder.DropColumn(
                name: "Mode",
                schema: "Dbo",
                table: "EntityTimePresences");

            migrationBuilder.DropColumn(
                name: "StandardPerformanceUnits",
                schema: "Dbo",
                table: "EntityTimePresences");
        }
    }
}
