/*
 * Entity Framework Core migration that adds a required integer RatingRange column to HrComponents
 * and creates an HrComponentRatingDescriptions table of descriptions up to 100 characters, each
 * optionally linked to an HrComponents row. Down undoes both steps in reverse order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20221122084240_HrComponentRatingDescriptions")]
    public partial class HrComponentRatingDescriptions : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, existing rows are filled with 0; without a
            // default, adding it to a table that already has rows would fail.
            migrationBuilder.AddColumn<int>(
                name: "RatingRange",
                table: "HrComponents",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.CreateTable(
                name: "HrComponentRatingDescriptions",
                columns: table => new
                {
                    Id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    HrComponentModelId = table.Column<int>(type: "int", nullable: true),
                    Description = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_HrComponentRatingDescriptions", x => x.Id);
                    // The key column is nullable, so a description may belong to no component;
                    // with NoAction, deleting a component that still has descriptions is refused
                    // rather than cascaded.
                    table.ForeignKey(
                        name: "FK_HrComponentRatingDescriptions_HrComponents_HrComponentModelId",
                        column: x => x.HrComponentModelId,
                        principalTable: "HrComponents",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.NoAction);
                });

            // Indexes the foreign key column so descriptions can be looked up by component.
            migrationBuilder.CreateIndex(
                name: "IX_HrComponentRatingDescriptions_HrComponentModelId",
                table: "HrComponentRatingDescriptions",
                column: "HrComponentModelId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table discards every stored description.
            migrationBuilder.DropTable(
                name: "HrComponentRatingDescriptions");

            // Any RatingRange values set since Up ran are lost.
            migrationBuilder.DropColumn(
                name: "RatingRange",
                table: "HrComponents");
        }
    }
}
