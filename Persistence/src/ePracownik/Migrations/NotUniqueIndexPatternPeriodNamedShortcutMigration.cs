/*
 * An Entity Framework Core migration that turns the index on PatternDays.UniqueShortcut from
 * unique and filtered into a plain non-unique index, keeping the same name; Down restores the
 * unique filtered form.
 */
#pragma warning disable CS8981
namespace ePracownik.Migrations
{
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(global::Persistence.Database.AppDbContext))]
    [global::Microsoft.EntityFrameworkCore.Migrations.Migration("20251218103717_NotUniqueIndexPatternPeriodNamedShortcutMigration")]
    public partial class NotUniqueIndexPatternPeriodNamedShortcutMigration : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // The old index must be dropped first because the replacement reuses its name.
            migrationBuilder.DropIndex(
                name: "IX_PatternDays_UniqueShortcut",
                table: "PatternDays");

            // Without unique or filter, duplicate shortcuts are allowed and rows with NULL are
            // indexed as well.
            migrationBuilder.CreateIndex(
                name: "IX_PatternDays_UniqueShortcut",
                table: "PatternDays",
                column: "UniqueShortcut");
        }

        /// <inheritdoc />
        protected override void Down(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "IX_PatternDays_UniqueShortcut",
                table: "PatternDays");

            // Recreating the unique index fails if duplicate non-null shortcuts were stored after
            // Up ran; the filter lets many NULL rows coexist.
            migrationBuilder.CreateIndex(
                name: "IX_PatternDays_UniqueShortcut",
                table: "PatternDays",
                column: "UniqueShortcut",
                unique: true,
                filter: "[UniqueShortcut] IS NOT NULL");
        }
    }
}
#pragma warning restore CS8981
