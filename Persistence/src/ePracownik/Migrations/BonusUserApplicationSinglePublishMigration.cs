/*
 * An Entity Framework Core migration that puts a unique index on UserApplicationId in
 * UserApplicationAcceptedBonuses, so the database rejects duplicate values; Down removes it again.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20251204094359_BonusUserApplicationSinglePublishMigration")]
    public partial class BonusUserApplicationSinglePublishMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Applying this fails if the table already holds duplicate UserApplicationId values,
            // so those rows must be resolved first.
            migrationBuilder.CreateIndex(
                name: "IX_UserApplicationAcceptedBonuses_UserApplicationId",
                table: "UserApplicationAcceptedBonuses",
                column: "UserApplicationId",
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // After this rollback, duplicate UserApplicationId values can be inserted again.
            migrationBuilder.DropIndex(
                name: "IX_UserApplicationAcceptedBonuses_UserApplicationId",
                table: "UserApplicationAcceptedBonuses");
        }
    }
}
