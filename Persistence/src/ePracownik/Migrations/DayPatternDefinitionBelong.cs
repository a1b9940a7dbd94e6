/*
 * Entity Framework Core migration that adds three non-nullable numeric columns to the
 * PatternDayTimeDefinition and PatternDayDictionary tables in Up, and drops the same columns in
 * Down. The attributes tie it to AppDbContext and give it the identifier that orders it among the
 * other migrations.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20210722154703_DayPatternDefinitionBelong")]
    public partial class DayPatternDefinitionBelong : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Existing rows need a value for a NOT NULL column, so each added column defaults to
            // 0.
            migrationBuilder.AddColumn<int>(
                name: "BelongsToWorkTime",
                table: "PatternDayTimeDefinition",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "Belong",
                table: "PatternDayDictionary",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // The long CLR type maps to bigint, and the default is written as 0L to match that
            // type.
            migrationBuilder.AddColumn<long>(
                name: "Ticks",
                table: "PatternDayDictionary",
                type: "bigint",
                nullable: false,
                defaultValue: 0L);
        }

        /// <summary>
        /// Dropping these columns discards any values already stored in them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "BelongsToWorkTime",
                table: "PatternDayTimeDefinition");

            migrationBuilder.DropColumn(
                name: "Belong",
                table: "PatternDayDictionary");

            migrationBuilder.DropColumn(
                name: "Ticks",
                table: "PatternDayDictionary");
        }
    }
}
