using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations;

[DbContext(typeof(Persistence.Database.AppDbContext))]
[Migration("20230808150415_ApplicationRequireBeforeAcceptingFieldMigration")]
public partial class ApplicationRequireBeforeAcceptingFieldMigration : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
        => migrationBuilder.AddColumn<bool>(
            name: "RequireBeforeAccepting",
            table: "AttachmentDefinitions",
            type: "bit",
            nullable: false,
            defaultValue: false);

    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder) 
        => migrationBuilder.DropColumn("RequireBeforeAccepting", "AttachmentDefinitions");
}
