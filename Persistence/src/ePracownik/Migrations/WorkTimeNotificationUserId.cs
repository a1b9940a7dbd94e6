/*
 * Reshapes WorkTimeNotifications so that a row is keyed by a company, a day and a user id string
 * instead of pointing at one WorkTimes row, and Down restores the old shape. Up removes the
 * WorkTimes foreign key and index, drops Error and WorkTimeId, adds the three new columns and
 * links CompanyId to Companies. Down runs the mirror image. Each direction drops columns together
 * with their data, so a round trip loses every stored Error text, WorkTimeId and CompanyId.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20211129131440_WorkTimeNotificationUserId")]
    public partial class WorkTimeNotificationUserId : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Order matters: SQL Server refuses to drop a column still referenced by a foreign key or
        /// index, so the constraint and index go first.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_WorkTimeNotifications_WorkTimes_WorkTimeId",
                table: "WorkTimeNotifications");

            migrationBuilder.DropIndex(
                name: "IX_WorkTimeNotifications_WorkTimeId",
                table: "WorkTimeNotifications");

            // Error is dropped outright, so any error text already stored is discarded and Down
            // cannot bring it back.
            migrationBuilder.DropColumn(
                name: "Error",
                table: "WorkTimeNotifications");

            migrationBuilder.DropColumn(
                name: "WorkTimeId",
                table: "WorkTimeNotifications");

            // A non-nullable column added to a table that already has rows needs a default to fill
            // those rows. The defaults here and below only apply to existing rows.
            migrationBuilder.AddColumn<Guid>(
                name: "CompanyId",
                table: "WorkTimeNotifications",
                type: "uniqueidentifier",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"));

            // This default is DateTime.MinValue, year 1, which datetime2 can store but the older
            // datetime type cannot.
            migrationBuilder.AddColumn<DateTime>(
                name: "Day",
                table: "WorkTimeNotifications",
                type: "datetime2",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            // Existing rows get an empty UserId, and new rows must supply one because the column
            // is non-nullable.
            migrationBuilder.AddColumn<string>(
                name: "UserId",
                table: "WorkTimeNotifications",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeNotifications_CompanyId",
                table: "WorkTimeNotifications",
                column: "CompanyId");

            // Deleting a company cascades to its notifications. The index created above serves
            // that lookup.
            migrationBuilder.AddForeignKey(
                name: "FK_WorkTimeNotifications_Companies_CompanyId",
                table: "WorkTimeNotifications",
                column: "CompanyId",
                principalTable: "Companies",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Undoes Up in reverse order: the Companies key and index go before CompanyId, and the old
        /// columns exist again before their index and WorkTimes key are recreated.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_WorkTimeNotifications_Companies_CompanyId",
                table: "WorkTimeNotifications");

            migrationBuilder.DropIndex(
                name: "IX_WorkTimeNotifications_CompanyId",
                table: "WorkTimeNotifications");

            // CompanyId can only be dropped once the key and index that Up created on it are gone.
            migrationBuilder.DropColumn(
                name: "CompanyId",
                table: "WorkTimeNotifications");

            // Day and UserId have no index or key, so they can be dropped directly.
            migrationBuilder.DropColumn(
                name: "Day",
                table: "WorkTimeNotifications");

            migrationBuilder.DropColumn(
                name: "UserId",
                table: "WorkTimeNotifications");

            // Error comes back as nullable with no default, so every existing row holds null.
            migrationBuilder.AddColumn<string>(
                name: "Error",
                table: "WorkTimeNotifications",
                type: "nvarchar(max)",
                nullable: true);

            // WorkTimeId comes back non-nullable with 0 in every existing row; the ids that Up
            // dropped are not recovered.
            migrationBuilder.AddColumn<int>(
                name: "WorkTimeId",
                table: "WorkTimeNotifications",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.CreateIndex(
                name: "IX_WorkTimeNotifications_WorkTimeId",
                table: "WorkTimeNotifications",
                column: "WorkTimeId");

            // Recreates the WorkTimes key under the same name that Up dropped, with cascade
            // delete.
            migrationBuilder.AddForeignKey(
                name: "FK_WorkTimeNotifications_WorkTimes_WorkTimeId",
                table: "WorkTimeNotifications",
                column: "WorkTimeId",
                principalTable: "WorkTimes",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
