/*
 * Adds a nullable StartDate date-time column to the WorkTimeBackground table, and Down removes it
 * again so a rollback restores the earlier schema.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201116132613_WorktimeBackgroundStartDate")]
    public partial class WorktimeBackgroundStartDate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being nullable lets rows that already exist keep no value, so no default is needed.
            migrationBuilder.AddColumn<DateTime>(
                name: "StartDate",
                table: "WorkTimeBackground",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any start dates stored by then are lost.
            migrationBuilder.DropColumn(
                name: "StartDate",
                table: "WorkTimeBackground");
        }
    }
}
