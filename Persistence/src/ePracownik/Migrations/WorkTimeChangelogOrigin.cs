/*
 * Adds a required integer Origin column to the WorkTimeChangeHistories table, and Down removes it
 * again; Entity Framework Core runs these when the database is migrated up or down.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20210713111040_WorkTimeChangelogOrigin")]
    public partial class WorkTimeChangelogOrigin : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A non-nullable column needs a value for rows already in the table, so every existing
            // history row gets Origin 0.
            migrationBuilder.AddColumn<int>(
                type: "int",
                name: "Origin",
                table: "WorkTimeChangeHistories",
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column deletes all stored Origin values; running Up again restores the
            // column with 0 in every row.
            migrationBuilder.DropColumn(
                name: "Origin",
                table: "WorkTimeChangeHistories");
        }
    }
}
