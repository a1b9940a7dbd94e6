/*
 * Extends the HrComponentNotifications table with an optional link to a row in
 * HrComponentNotificationDaysToSends, three optional date columns and a required integer Type
 * column, and removes all of them again on rollback. Up adds the columns first and then indexes
 * and constrains the link column. Down undoes the same steps in reverse order, so that the
 * constraint and index are gone before their column is dropped.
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
    [Migration("20230728072157_hrComponentNotificationForCustomDatesMigration")]
    public partial class hrComponentNotificationForCustomDatesMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so rows already in the table get null here and need no matching row in the
            // referenced table when the foreign key is added below.
            migrationBuilder.AddColumn<int>(
                name: "HrComponentNotificationIntervalId",
                table: "HrComponentNotifications",
                type: "int",
                nullable: true);

            // Like the next two date columns, this is datetime2 and nullable, so existing rows are
            // left with no date.
            migrationBuilder.AddColumn<DateTime>(
                name: "NotificationDate",
                table: "HrComponentNotifications",
                type: "datetime2",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "NotificationEndDate",
                table: "HrComponentNotifications",
                type: "datetime2",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "NotificationStartDate",
                table: "HrComponentNotifications",
                type: "datetime2",
                nullable: true);

            // Not nullable, so existing rows must get a value: each one is filled with 0 when the
            // column is added.
            migrationBuilder.AddColumn<int>(
                name: "Type",
                table: "HrComponentNotifications",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // Indexes the new link column, which the foreign key created next is declared on.
            migrationBuilder.CreateIndex(
                name: "IX_HrComponentNotifications_HrComponentNotificationIntervalId",
                table: "HrComponentNotifications",
                column: "HrComponentNotificationIntervalId");

            // Ties HrComponentNotificationIntervalId to the Id column of
            // HrComponentNotificationDaysToSends; a null value satisfies the constraint.
            migrationBuilder.AddForeignKey(
                name: "FK_HrComponentNotifications_HrComponentNotificationDaysToSends_HrComponentNotificationIntervalId",
                table: "HrComponentNotifications",
                column: "HrComponentNotificationIntervalId",
                principalTable: "HrComponentNotificationDaysToSends",
                principalColumn: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropped before the index and the column, because SQL Server will not drop a column
            // that a constraint or index still uses.
            migrationBuilder.DropForeignKey(
                name: "FK_HrComponentNotifications_HrComponentNotificationDaysToSends_HrComponentNotificationIntervalId",
                table: "HrComponentNotifications");

            migrationBuilder.DropIndex(
                name: "IX_HrComponentNotifications_HrComponentNotificationIntervalId",
                table: "HrComponentNotifications");

            migrationBuilder.DropColumn(
                name: "HrComponentNotificationIntervalId",
                table: "HrComponentNotifications");

            migrationBuilder.DropColumn(
                name: "NotificationDate",
                table: "HrComponentNotifications");

            migrationBuilder.DropColumn(
                name: "NotificationEndDate",
                table: "HrComponentNotifications");

            migrationBuilder.DropColumn(
                name: "NotificationStartDate",
                table: "HrComponentNotifications");

            // Dropping this column discards any stored Type values; running Up again refills every
            // row with 0.
            migrationBuilder.DropColumn(
                name: "Type",
                table: "HrComponentNotifications");
        }
    }
}
