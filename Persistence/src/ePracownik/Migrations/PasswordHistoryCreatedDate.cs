/*
 * EF Core migration that adds a nullable CreatedDate column to PasswordHistories and sets
 * PasswordLifeTime to zero in every PasswordConfigs row.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20211005133459_PasswordHistoryCreatedDate")]
    public partial class PasswordHistoryCreatedDate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing history rows stay valid with no date.
            migrationBuilder.AddColumn<DateTime>(
                name: "CreatedDate",
                table: "PasswordHistories",
                type: "datetime2",
                nullable: true);

            // No WHERE clause, so every row is overwritten, and Down does not restore the earlier
            // values.
            migrationBuilder.Sql($@"
                UPDATE PasswordConfigs
                SET PasswordLifeTime = 0;
                ");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "CreatedDate",
                table: "PasswordHistories");
        }
    }
}
