using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;

    public partial class ApplicationHrItemMigrateV2 : Migration
    {
        #pragma warning disable SA1201 // Simple types should not be placed between members.
        #pragma warning disable CA1861 // Prefer 'static readonly' fields over constant array arguments if the called method is called repeatedly and is not compile-time constant.
    }
}
