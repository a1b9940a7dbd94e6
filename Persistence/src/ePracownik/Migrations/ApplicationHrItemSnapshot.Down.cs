/*
 * Rolls this migration back by dropping its two snapshot tables, which deletes every row stored in
 * them.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    public partial class ApplicationHrItemSnapshot : Migration
    {
        #region Methods

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The default-value snapshot table is dropped before the item snapshot table, the
            // reverse of the order the names suggest they depend on.
            migrationBuilder.DropTable(
                name: "ApplicationHrItemDefaultValueSnapshots");

            // Runs last, once the default-value table is gone.
            migrationBuilder.DropTable(
                name: "ApplicationHrItemSnapshots");
        }

        #endregion
    }
}
