/*
 * Adds optional links from delegation trips to a single dictionary value and from applications to
 * a whole dictionary, each as a nullable int column with an index and a foreign key to the
 * dictionary tables' Id. Up builds columns, then indexes, then constraints, and Down removes them
 * in reverse.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20260317155940_DelegationPerProjectMigration")]
    public partial class DelegationPerProjectMigration : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing trips stay valid with NULL and the column can be added without
            // a default value.
            migrationBuilder.AddColumn<int>(
                name: "ProjectDictionaryValueId",
                table: "DelegationTrips",
                type: "int",
                nullable: true);

            // The application points at the dictionary itself, not at one of its values, unlike
            // the trip column above.
            migrationBuilder.AddColumn<int>(
                name: "DelegationProjectDictionaryId",
                table: "Applications",
                type: "int",
                nullable: true);

            // Each new foreign key column gets its own index so lookups and joins on it avoid full
            // scans.
            migrationBuilder.CreateIndex(
                name: "IX_DelegationTrips_ProjectDictionaryValueId",
                table: "DelegationTrips",
                column: "ProjectDictionaryValueId");

            migrationBuilder.CreateIndex(
                name: "IX_Applications_DelegationProjectDictionaryId",
                table: "Applications",
                column: "DelegationProjectDictionaryId");

            // The columns and indexes must already exist here, since each constraint is declared
            // on its column.
            migrationBuilder.AddForeignKey(
                name: "FK_Applications_HrComponentDictionaries_DelegationProjectDictionaryId",
                table: "Applications",
                column: "DelegationProjectDictionaryId",
                principalTable: "HrComponentDictionaries",
                principalColumn: "Id");

            migrationBuilder.AddForeignKey(
                name: "FK_DelegationTrips_HrComponentDictionaryValue_ProjectDictionaryValueId",
                table: "DelegationTrips",
                column: "ProjectDictionaryValueId",
                principalTable: "HrComponentDictionaryValue",
                principalColumn: "Id");
        }

        /// <summary>
        /// Undoes Up in reverse: foreign keys are dropped first, because a column or index still
        /// used by a constraint cannot be removed.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_Applications_HrComponentDictionaries_DelegationProjectDictionaryId",
                table: "Applications");

            migrationBuilder.DropForeignKey(
                name: "FK_DelegationTrips_HrComponentDictionaryValue_ProjectDictionaryValueId",
                table: "DelegationTrips");

            migrationBuilder.DropIndex(
                name: "IX_DelegationTrips_ProjectDictionaryValueId",
                table: "DelegationTrips");

            migrationBuilder.DropIndex(
                name: "IX_Applications_DelegationProjectDictionaryId",
                table: "Applications");

            // Dropping the columns deletes any stored project links, so rolling back loses that
            // data.
            migrationBuilder.DropColumn(
                name: "ProjectDictionaryValueId",
                table: "DelegationTrips");

            migrationBuilder.DropColumn(
                name: "DelegationProjectDictionaryId",
                table: "Applications");
        }
    }
}
