/*
 * Adds a non-nullable bit column, DecreaseTimeBalance, to both the UserApplications and
 * Applications tables of the AppDbContext database, and Down removes both columns again.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20220902124001_UserApplicationDecreaseTimeBalance")]
    public partial class UserApplicationDecreaseTimeBalance : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The false default fills every row already in the table, which a NOT NULL column
            // needs when it is added.
            migrationBuilder.AddColumn<bool>(
                name: "DecreaseTimeBalance",
                table: "UserApplications",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "DecreaseTimeBalance",
                table: "Applications",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards the flag values stored in it, so rolling back and
            // re-applying resets every row to false.
            migrationBuilder.DropColumn(
                name: "DecreaseTimeBalance",
                table: "UserApplications");

            migrationBuilder.DropColumn(
                name: "DecreaseTimeBalance",
                table: "Applications");
        }
    }
}
