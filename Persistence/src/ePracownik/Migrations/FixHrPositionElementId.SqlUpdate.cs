/*
 * An Entity Framework Core migration that runs raw SQL to set the ElementId of one
 * HumanResourcesPositions row, matched by Id, to a fixed value.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210201211939_FixHrPositionElementId")]
    public partial class FixHrPositionElementId : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The OBJECT_ID check for a user table skips the update where the table is absent; if
            // no row has this Id, the UPDATE changes nothing.
            migrationBuilder.Sql(@"
IF OBJECT_ID('HumanResourcesPositions', 'U') IS NOT NULL
BEGIN
    UPDATE HumanResourcesPositions
    SET ElementId = 'fbbc98a0-3efb-4e3d-b59c-b61f70c0295e'
    WHERE Id = '022bfdcc-e227-46dd-cc85-08d856886816'
END
");
        }

        /// <summary>
        /// Rolling back leaves the updated ElementId as it is.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
