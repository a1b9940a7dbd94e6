/*
 * Registers an Entity Framework Core migration for AppDbContext whose upgrade and rollback steps
 * are both empty, so neither changes schema or data.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200910213648_ResetUserPasswordFlag")]
    public partial class ResetUserPasswordFlag : Migration
    {
        /// <summary>
        /// Empty, so applying it only records the migration in the history table.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        /// <summary>
        /// Empty as well, so reverting removes only that history entry.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
