namespace ePracownik.Migrations;

[Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Persistence.Database.AppDbContext))]
[Microsoft.EntityFrameworkCore.Migrations.Migration("20240730184540_NewsCommentsMigration")]
public partial class NewsCommentsMigration : Microsoft.EntityFrameworkCore.Migrations.Migration
{
}
