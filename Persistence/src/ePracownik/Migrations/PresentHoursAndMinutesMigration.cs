using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20240130111910_PresentHoursAndMinutesMigration")]
    public partial class PresentHoursAndMinutesMigration : Migration
    {
        /// <summary>
        /// Upgrades the database schema by adding the PresentHoursAndMinutes column to the HrComponents table.
        /// </summary>
        /// <param name="migrationBuilder">The <see cref="MigrationBuilder"/> instance used to configure the migration.</param>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows are filled with false, so the NOT NULL column can be added to a
            // populated table without a separate data step.
            migrationBuilder.AddColumn<bool>(
                name: "PresentHoursAndMinutes",
                table: "HrComponents",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <summary>
        /// Reverts the changes made by the Up method, removing the PresentHoursAndMinutes column from the HrComponents table.
        /// </summary>
        /// <param name="migrationBuilder">The <see cref="MigrationBuilder"/> instance used to configure the migration.</param>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every stored choice, so running Up again sets all
            // components back to false.
            migrationBuilder.DropColumn(
                name: "PresentHoursAndMinutes",
                table: "HrComponents");
        }
    }
}
