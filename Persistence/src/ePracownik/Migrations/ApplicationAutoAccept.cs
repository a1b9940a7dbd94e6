/*
 * EF Core migration for AppDbContext: Up adds a nullable integer AutoAcceptInterval column to
 * Applications, and Down drops it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201102121309_ApplicationAutoAccept")]
    public partial class ApplicationAutoAccept : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so rows already present get NULL without needing a default.
            migrationBuilder.AddColumn<int>(
                name: "AutoAcceptInterval",
                table: "Applications",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any stored interval values are lost on rollback.
            migrationBuilder.DropColumn(
                name: "AutoAcceptInterval",
                table: "Applications");
        }
    }
}
