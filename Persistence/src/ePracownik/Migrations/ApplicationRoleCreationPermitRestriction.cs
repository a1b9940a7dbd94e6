#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(Persistence.Database.AppDbContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20250606095550_ApplicationRoleCreationPermitRestriction")]
    public partial class ApplicationRoleCreationPermitRestriction : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
