/*
 * Adds two columns to the Applications table of the database mapped by AppDbContext: a required
 * boolean flag and an optional integer day count, and removes both again when rolled back.
 */
namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Persistence.Database;

    [DbContext(typeof(AppDbContext))]
    [Migration("20210308090430_CheckMinContinuityDays")]

    public partial class CheckMinContinuityDays : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows get false because the column is non-nullable, so the check starts
            // switched off for them.
            migrationBuilder.AddColumn<bool>(
                name: "CheckMinContinuityDays",
                table: "Applications",
                nullable: false,
                defaultValue: false);

            // Existing rows receive 14 when added, yet null stays allowed for later writes.
            migrationBuilder.AddColumn<int>(
                name: "MinContinuityDays",
                table: "Applications",
                nullable: true,
                defaultValue: 14);
        }

        /// <summary>
        /// Dropping both columns loses any values stored in them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "CheckMinContinuityDays",
                table: "Applications");

            migrationBuilder.DropColumn(
                name: "MinContinuityDays",
                table: "Applications");
        }
    }
}
