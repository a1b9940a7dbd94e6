/*
 * Entity Framework Core migration that replaces the boolean ShowDisabled column on Reports with an
 * integer UserFilter column and carries existing row values across in SQL. Up and Down each add
 * the new column, fill it with an UPDATE from the old one, then drop the old one.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20251022132247_AddUserFilterToReports")]
    public partial class AddUserFilterToReports : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of 0 lets the non-null column be added to existing rows; the UPDATE
            // below then overwrites it, so ShowDisabled 1 gives 0 and 0 gives 1.
            migrationBuilder.AddColumn<int>(
                name: "UserFilter",
                table: "Reports",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // Migracja danych: konwersja ShowDisabled (bool) na UserFilter (enum)
            migrationBuilder.Sql(@"
                UPDATE Reports 
                SET UserFilter = CASE 
                    WHEN ShowDisabled = 1 THEN 0
                    ELSE 1
                END
            ");

            // Dropped only after the UPDATE has read its values.
            migrationBuilder.DropColumn(
                name: "ShowDisabled",
                table: "Reports");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Any UserFilter other than 0 maps back to false, so a value of 2 would come back as 1
            // after a later Up.
            migrationBuilder.AddColumn<bool>(
                name: "ShowDisabled",
                table: "Reports",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // Konwersja wsteczna
            migrationBuilder.Sql(@"
                UPDATE Reports 
                SET ShowDisabled = CASE 
                    WHEN UserFilter = 0 THEN 1
                    ELSE 0
                END
            ");

            migrationBuilder.DropColumn(
                name: "UserFilter",
                table: "Reports");
        }
    }
}
