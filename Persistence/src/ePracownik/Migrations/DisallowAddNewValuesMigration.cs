/*
 * Entity Framework Core migration whose Up adds a required boolean DisallowAddNewValues column to
 * the HrComponents table and whose Down drops it again.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20260122122309_DisallowAddNewValuesMigration")]
    public partial class DisallowAddNewValuesMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, existing rows need a value, so the default of
            // false fills them; "bit" is the SQL Server boolean type.
            migrationBuilder.AddColumn<bool>(
                name: "DisallowAddNewValues",
                table: "HrComponents",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up, so any flags stored in the column are lost on rollback.
            migrationBuilder.DropColumn(
                name: "DisallowAddNewValues",
                table: "HrComponents");
        }
    }
}
