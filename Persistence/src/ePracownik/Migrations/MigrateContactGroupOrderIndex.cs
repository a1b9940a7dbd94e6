namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Persistence.Database;

    [DbContext(typeof(AppDbContext))]
    [Migration("20211008103626_MigrateContactGroupOrderIndex")]
    public partial class MigrateContactGroupOrderIndex : Migration
    {
    }
}
