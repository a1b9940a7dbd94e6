/*
 * Adds a required boolean column DecimalSeparatorSpace to the HrComponents table and removes it on
 * rollback; Entity Framework Core runs Up when migrating forward and Down when reverting.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250930080717_HrComponentModelDecimalSeparatorSpaceMigration")]
    public partial class HrComponentModelDecimalSeparatorSpaceMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of false fills existing rows, which a non-nullable column requires.
            migrationBuilder.AddColumn<bool>(
                name: "DecimalSeparatorSpace",
                table: "HrComponents",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any stored values are lost.
            migrationBuilder.DropColumn(
                name: "DecimalSeparatorSpace",
                table: "HrComponents");
        }
    }
}
