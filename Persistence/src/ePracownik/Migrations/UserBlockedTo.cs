/*
 * Adds two columns to the AspNetUsers table on Up and drops the same two on Down, so rolling back
 * restores the earlier schema.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    public partial class UserBlockedTo : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing user rows simply get NULL here.
            migrationBuilder.AddColumn<DateTime>(
                name: "BlockedTo",
                table: "AspNetUsers",
                nullable: true);

            // Non-nullable, so existing rows need a default; each starts at 0.
            migrationBuilder.AddColumn<int>(
                name: "BlockedToCount",
                table: "AspNetUsers",
                nullable: false,
                defaultValue: 0);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "BlockedTo",
                table: "AspNetUsers");

            migrationBuilder.DropColumn(
                name: "BlockedToCount",
                table: "AspNetUsers");
        }
    }
}
