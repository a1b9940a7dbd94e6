/*
 * Entity Framework Core migration that adds a required boolean ToPlaceOfResidence column to
 * DelegationTrips in Up and drops it again in Down.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20250617130352_DelegationToPlaceOfResidancePropMigration")]
    /// <inheritdoc />
    public partial class DelegationToPlaceOfResidancePropMigration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so existing trip rows need a value; defaultValue false
            // fills them, stored in the SQL Server "bit" type.
            migrationBuilder.AddColumn<bool>(
                name: "ToPlaceOfResidence",
                table: "DelegationTrips",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back deletes the column together with every stored flag value, which cannot
            // be recovered.
            migrationBuilder.DropColumn(
                name: "ToPlaceOfResidence",
                table: "DelegationTrips");
        }
    }
}
