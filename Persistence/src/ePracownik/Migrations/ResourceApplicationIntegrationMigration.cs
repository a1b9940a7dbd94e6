/*
 * An Entity Framework Core migration against AppDbContext. Up adds a nullable text column
 * ResourceOperations to UserApplications and a nullable int column ResourceOperationType to
 * Applications. It also creates SkippedApplicationResourceOperations, which pairs an ApplicationId
 * with a ResourceId that references DecisionValues. Down removes all three.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations;

/// <inheritdoc />
[DbContext( typeof( AppDbContext ) )]
[Migration( "20241029133209_ResourceApplicationIntegrationMigration" )]
public partial class ResourceApplicationIntegrationMigration : Migration
{
    protected override void Up ( MigrationBuilder migrationBuilder )
    {
        // Nullable, so existing rows receive NULL and no default value is required.
        migrationBuilder.AddColumn<string>(
            name: "ResourceOperations",
            table: "UserApplications",
            type: "nvarchar(max)",
            nullable: true );

        migrationBuilder.AddColumn<int>(
            name: "ResourceOperationType",
            table: "Applications",
            type: "int",
            nullable: true );

        migrationBuilder.CreateTable(
            name: "SkippedApplicationResourceOperations",
            columns: table => new
            {
                ApplicationId = table.Column<int>( type: "int", nullable: false ),
                ResourceId = table.Column<int>( type: "int", nullable: false )
            },
            constraints: table =>
            {
                // Deleting a DecisionValues row also deletes every row here that references it.
                table.ForeignKey(
                    name: "FK_SkippedApplicationResourceOperations_DecisionValues_ResourceId",
                    column: x => x.ResourceId,
                    principalTable: "DecisionValues",
                    principalColumn: "Id",
                    onDelete: ReferentialAction.Cascade );
            } );

        // Indexing ResourceId speeds up lookups by resource, including the scans behind cascade
        // deletes.
        migrationBuilder.CreateIndex(
            name: "IX_SkippedApplicationResourceOperations_ResourceId",
            table: "SkippedApplicationResourceOperations",
            column: "ResourceId" );
    }

    protected override void Down ( MigrationBuilder migrationBuilder )
    {
        migrationBuilder.DropTable(
            name: "SkippedApplicationResourceOperations" );

        // Dropping these columns discards any values they hold, so a later Up starts them empty
        // again.
        migrationBuilder.DropColumn(
            name: "ResourceOperations",
            table: "UserApplications" );

        migrationBuilder.DropColumn(
            name: "ResourceOperationType",
            table: "Applications" );
    }
}
