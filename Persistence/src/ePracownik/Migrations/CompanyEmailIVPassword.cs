/*
 * An Entity Framework Core migration that adds three nullable binary columns to the Companies
 * table in Up and removes the same three in Down, so applying and then reverting it leaves that
 * table's schema as it was.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    #nullable enable

    using global::Persistence.Database;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;

    [DbContext(typeof(AppDbContext))]
    [Migration("20200918175807_CompanyEmailIVPassword")]
    public partial class CompanyEmailIVPassword : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing Companies rows accept the new column without a default value
            // and hold null until written.
            migrationBuilder.AddColumn<byte[]>(
                name: "ServiceHashPassword",
                table: "Companies",
                nullable: true);

            migrationBuilder.AddColumn<byte[]>(
                name: "ServiceHashPasswordIV",
                table: "Companies",
                nullable: true);

            migrationBuilder.AddColumn<byte[]>(
                name: "ServiceHashPasswordKey",
                table: "Companies",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drops exactly the columns Up added, and any data stored in them is lost on rollback.
            migrationBuilder.DropColumn(
                name: "ServiceHashPassword",
                table: "Companies");

            migrationBuilder.DropColumn(
                name: "ServiceHashPasswordIV",
                table: "Companies");

            migrationBuilder.DropColumn(
                name: "ServiceHashPasswordKey",
                table: "Companies");
        }
    }
}
