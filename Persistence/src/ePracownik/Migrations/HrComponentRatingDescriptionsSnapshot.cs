/*
 * Adds a nullable text column RatingDescriptions and a required integer column RatingRange to the
 * ApplicationHrItemSnapshots table, and Down removes both again.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

using Persistence.Database;
#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20221122100930_HrComponentRatingDescriptionsSnapshot")]
    public partial class HrComponentRatingDescriptionsSnapshot : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing snapshot rows are left with null here, since the column is nullable.
            migrationBuilder.AddColumn<string>(
                name: "RatingDescriptions",
                table: "ApplicationHrItemSnapshots",
                type: "nvarchar(max)",
                nullable: true);

            // The column is not nullable, so existing rows must be filled, and they receive the
            // default of 0.
            migrationBuilder.AddColumn<int>(
                name: "RatingRange",
                table: "ApplicationHrItemSnapshots",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back deletes both columns along with any values stored in them.
            migrationBuilder.DropColumn(
                name: "RatingDescriptions",
                table: "ApplicationHrItemSnapshots");

            migrationBuilder.DropColumn(
                name: "RatingRange",
                table: "ApplicationHrItemSnapshots");
        }
    }
}
