using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200625174039_PayrollDictionaryPeriod")]
    public partial class PayrollDictionaryPeriod : Migration
    {
    }
}
