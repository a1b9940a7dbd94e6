#nullable disable

namespace ePracownik.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(global::Persistence.Database.AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20230223175539_CopyDelegationOptions")]
    public partial class CopyDelegationOptions : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
