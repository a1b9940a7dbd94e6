/*
 * Adds four columns across three tables on migrating up, and drops the same four on migrating
 * down. Up and Down must stay mirror images so that a rollback restores the earlier schema
 * exactly.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20250918164720_SmsFallbackToApplicationsAndEmailSettingsToEventNotifications")]
    public partial class SmsFallbackToApplicationsAndEmailSettingsToEventNotifications : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable, the column is filled with NULL for existing rows; its length is
            // capped at 512 characters.
            migrationBuilder.AddColumn<string>(
                name: "Emails",
                table: "EventNotificationContents",
                type: "nvarchar(512)",
                maxLength: 512,
                nullable: true);

            migrationBuilder.AddColumn<bool>(
                name: "IsEnabled",
                table: "EventNotificationContents",
                type: "bit",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "LastInvitationSent",
                table: "AspNetUsers",
                type: "datetime2",
                nullable: true);

            // The column is non-nullable, so the default of 0 fills existing rows; without it,
            // adding the column to a table that already has rows would fail.
            migrationBuilder.AddColumn<int>(
                name: "SmsFallback",
                table: "Applications",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }

        /// <summary>
        /// Dropping these columns discards any values stored in them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "Emails",
                table: "EventNotificationContents");

            migrationBuilder.DropColumn(
                name: "IsEnabled",
                table: "EventNotificationContents");

            migrationBuilder.DropColumn(
                name: "LastInvitationSent",
                table: "AspNetUsers");

            migrationBuilder.DropColumn(
                name: "SmsFallback",
                table: "Applications");
        }
    }
}
