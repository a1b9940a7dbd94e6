using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20220311165017_UpdateHrComponentsLastSyncDate")]
    public partial class UpdateHrComponentsLastSyncDate : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
