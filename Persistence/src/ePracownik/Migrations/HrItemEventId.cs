/*
 * Entity Framework Core migration that adds a nullable Guid EventId column to
 * UserApplicationHrItems when applied and drops it when reverted.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210101165707_HrItemEventId")]
    public partial class HrItemEventId : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows get null without needing a default value.
            migrationBuilder.AddColumn<Guid>(
                name: "EventId",
                table: "UserApplicationHrItems",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverting discards any EventId values stored since the migration was applied.
            migrationBuilder.DropColumn(
                name: "EventId",
                table: "UserApplicationHrItems");
        }
    }
}
