using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable
#pragma warning disable CA1814

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20201202155944_FixUserApplicationDuplicates")]
    public partial class FixUserApplicationDuplicates : Migration
    {
    }
}
