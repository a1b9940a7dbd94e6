using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Persistence.Database.AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20220701093548_IncreaseNameLengthOfAttachment")]
    public partial class IncreaseNameLengthOfAttachment : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
