using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201118170123_UserApplicationExtension")]
    public partial class UserApplicationExtension : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder) {
            migrationBuilder.AddColumn<string>(
                name: "AcceptanceStep",
                table: "UserApplications",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "CalendarDays",
                table: "UserApplications",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "EndTime",
                table: "UserApplications",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "GroupId",
                table: "UserApplications",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "StartTime",
                table: "UserApplications",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "TimeTotalHours",
                table: "UserApplications",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "WorkDays",
                table: "UserApplications",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_UserApplications_GroupId",
                table: "UserApplications",
                column: "GroupId");

            migrationBuilder.AddForeignKey(
                name: "FK_UserApplications_Groups_GroupId",
                table: "UserApplications",
                column: "GroupId",
                principalTable: "Groups",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }

        protected override void Down(MigrationBuilder migrationBuilder) {
            migrationBuilder.DropForeignKey(
                name: "FK_UserApplications_Groups_GroupId",
                table: "UserApplications");

            migrationBuilder.DropIndex(
                name: "IX_UserApplications_GroupId",
                table: "UserApplications");

            migrationBuilder.DropColumn(
                name: "AcceptanceStep",
                table: "UserApplications");

            migrationBuilder.DropColumn(
                name: "CalendarDays",
                table: "UserApplications");

            migrationBuilder.DropColumn(
                name: "EndTime",
                table: "UserApplications");

            migrationBuilder.DropColumn(
                name: "GroupId",
                table: "UserApplications");

            migrationBuilder.DropColumn(
                name: "StartTime",
                table: "UserApplications");

            migrationBuilder.DropColumn(
                name: "TimeTotalHours",
                table: "UserApplications");

            migrationBuilder.DropColumn(
                name: "WorkDays",
                table: "UserApplications");
        }
    }
}
