using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20230131185813_DelegationSettlementDate")]
    public partial class DelegationSettlementDate : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
