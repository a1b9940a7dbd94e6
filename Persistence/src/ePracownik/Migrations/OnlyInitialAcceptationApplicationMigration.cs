/*
 * Entity Framework Core migration bound to AppDbContext through its attributes; its upgrade step
 * is empty, so applying it changes no database schema.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20240903074653_OnlyInitialAcceptationApplicationMigration")]
    public partial class OnlyInitialAcceptationApplicationMigration : Migration
    {
        /// <summary>
        /// Adds no operations to the builder, yet applying it still records the migration
        /// identifier in the migrations history table.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {

        }
    }
}
