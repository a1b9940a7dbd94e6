/*
 * Entity Framework Core migration that adds a non-nullable boolean column to
 * ApplicationUserWorkSchemes when applied and removes it when rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20220603112322_AllowChangeScheduleOverLimit")]
    public partial class AllowChangeScheduleOverLimit : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of false fills every existing row, which a non-nullable bit column needs
            // before it can be added to a table that already holds data.
            migrationBuilder.AddColumn<bool>(
                name: "AllowChangeScheduleOverLimit",
                table: "ApplicationUserWorkSchemes",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored values, so rolling back and reapplying
            // resets every row to false.
            migrationBuilder.DropColumn(
                name: "AllowChangeScheduleOverLimit",
                table: "ApplicationUserWorkSchemes");
        }
    }
}
