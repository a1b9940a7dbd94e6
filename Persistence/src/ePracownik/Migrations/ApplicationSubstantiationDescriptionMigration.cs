/*
 * Adds a SubstantiationDescription column to the Applications table and fills it in for rows that
 * already exist; Down removes the column again, together with every value stored in it.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250910105439_ApplicationSubstantiationDescriptionMigration")]
    public partial class ApplicationSubstantiationDescriptionMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Created nullable so that existing rows can take the new column before any value is
            // written to them.
            migrationBuilder.AddColumn<string>(
                name: "SubstantiationDescription",
                table: "Applications",
                type: "nvarchar(max)",
                nullable: true);

            // Must run after AddColumn, since the column has to exist first; only rows still NULL
            // receive the fixed Polish text.
            migrationBuilder.Sql(@"
                    UPDATE [Applications]
                    SET [SubstantiationDescription] = N'Nie ujawniaj informacji osobistych'
                    WHERE [SubstantiationDescription] IS NULL;
                ");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards the stored descriptions, so running Up again puts only
            // the fixed text back.
            migrationBuilder.DropColumn(
                name: "SubstantiationDescription",
                table: "Applications");
        }
    }
}
