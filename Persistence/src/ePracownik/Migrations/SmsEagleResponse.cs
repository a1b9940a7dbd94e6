/*
 * Entity Framework Core migration that creates a table of response records and removes it again
 * when rolled back. Up and Down must stay exact opposites so the schema can move through this
 * migration in either direction.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200730154328_SmsEagleResponse")]
    public partial class SmsEagleResponse : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Id is an SQL Server identity column, so the database assigns keys on insert. The
            // four text columns accept null, while DeliveryReport and CreateDate must always be
            // set.
            migrationBuilder.CreateTable(
                name: "SmsEagleResponses",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:ValueGenerationStrategy", Microsoft.EntityFrameworkCore.Metadata.SqlServerValueGenerationStrategy.IdentityColumn),
                    Status = table.Column<string>(nullable: true),
                    StatusSeverity = table.Column<string>(nullable: true),
                    SmsId = table.Column<string>(nullable: true),
                    PhoneNumber = table.Column<string>(nullable: true),
                    DeliveryReport = table.Column<bool>(nullable: false),
                    CreateDate = table.Column<System.DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SmsEagleResponses", x => x.Id);
                });
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also discards every row stored in it, so rolling back loses that
            // data.
            migrationBuilder.DropTable(
                name: "SmsEagleResponses");
        }
    }
}
