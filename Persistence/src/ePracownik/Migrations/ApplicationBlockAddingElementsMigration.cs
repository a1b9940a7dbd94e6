/*
 * EF Core migration that adds a required bit column BlockAddingElements to ApplicationHrItems in
 * Up and drops it in Down.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20230921133031_ApplicationBlockAddingElementsMigration")]

    /// <inheritdoc />
    public partial class ApplicationBlockAddingElementsMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The false default fills rows that already exist, which a non-nullable column needs
            // when the table holds data.
            migrationBuilder.AddColumn<bool>(
                name: "BlockAddingElements",
                table: "ApplicationHrItems",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back loses every stored flag value, so running Up again sets all rows to
            // false.
            migrationBuilder.DropColumn(
                name: "BlockAddingElements",
                table: "ApplicationHrItems");
        }
    }
}
