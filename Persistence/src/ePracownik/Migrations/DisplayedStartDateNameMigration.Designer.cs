using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230424152924_DisplayedStartDateNameMigration")]
    public partial class DisplayedStartDateNameMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "DisplayedEndDateName",
                table: "ApplicationHrItemSnapshots",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "DisplayedStartDateName",
                table: "ApplicationHrItemSnapshots",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "DisplayedEndDateName",
                table: "ApplicationHrItems",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "DisplayedStartDateName",
                table: "ApplicationHrItems",
                type: "nvarchar(max)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "DisplayedEndDateName",
                table: "ApplicationHrItemSnapshots");

            migrationBuilder.DropColumn(
                name: "DisplayedStartDateName",
                table: "ApplicationHrItemSnapshots");

            migrationBuilder.DropColumn(
                name: "DisplayedEndDateName",
                table: "ApplicationHrItems");

            migrationBuilder.DropColumn(
                name: "DisplayedStartDateName",
                table: "ApplicationHrItems");
        }
    }
}
