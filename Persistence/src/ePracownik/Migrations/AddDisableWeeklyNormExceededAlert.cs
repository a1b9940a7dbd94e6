/*
 * Adds a non-nullable boolean column to the ApplicationUserWorkSchemes table when the migration is
 * applied, and removes that column when it is rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20251128005642_AddDisableWeeklyNormExceededAlert")]
    public partial class AddDisableWeeklyNormExceededAlert : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, the default of false gives every row already in
            // the table a value when the column is added.
            migrationBuilder.AddColumn<bool>(
                name: "DisableWeeklyNormExceededAlert",
                table: "ApplicationUserWorkSchemes",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards any values stored in this column.
            migrationBuilder.DropColumn(
                name: "DisableWeeklyNormExceededAlert",
                table: "ApplicationUserWorkSchemes");
        }
    }
}
