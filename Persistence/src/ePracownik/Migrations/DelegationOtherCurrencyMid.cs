namespace ePracownik.Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Persistence.Database;

    [DbContext(typeof(AppDbContext))]
    [Migration("20230214152407_DelegationOtherCurrencyMid")]
    public partial class DelegationOtherCurrencyMid : Migration
    {
    }
}
