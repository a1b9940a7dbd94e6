/*
 * Adds a nullable int column ErpId to the HrComponentDictionaryValue table when the migration is
 * applied, and drops it again when it is rolled back.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20211214142206_DictionaryValueAddErpId")]
    public partial class DictionaryValueAddErpId : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows get NULL and need no default value.
            migrationBuilder.AddColumn<int>("ErpId", "HrComponentDictionaryValue", type: "int", nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any ErpId values stored since Up ran.
            migrationBuilder.DropColumn("ErpId", "HrComponentDictionaryValue");
        }
    }
}
