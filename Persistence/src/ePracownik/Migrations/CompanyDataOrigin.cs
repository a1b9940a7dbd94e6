/*
 * Entity Framework Core migration on the Companies table that swaps a boolean column for an int
 * column, with Down undoing Up in reverse order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20220607111422_CompanyDataOrigin")]
    public partial class CompanyDataOrigin : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored values, and nothing here copies them into
            // the new column.
            migrationBuilder.DropColumn(
                name: "HrDataOldValuesAutoRemove",
                table: "Companies");

            // Because the column is non-nullable, every existing row receives the default 0.
            migrationBuilder.AddColumn<int>(
                name: "ApplicationOldValuesAutoRemoveOrigin",
                table: "Companies",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any int values written since Up ran are lost here.
            migrationBuilder.DropColumn(
                name: "ApplicationOldValuesAutoRemoveOrigin",
                table: "Companies");

            // Existing rows get false, whatever they held before Up.
            migrationBuilder.AddColumn<bool>(
                name: "HrDataOldValuesAutoRemove",
                table: "Companies",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }
    }
}
