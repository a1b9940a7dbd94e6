using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    /// <summary>
    /// Persistence.Database.AppDbContext
    /// </summary>
    [DbContext(typeof(Persistence.Database.AppDbContext))]
    [Migration("20210412173946_TypeOfBillingPeriodOvertime")]
    public partial class TypeOfBillingPeriodOvertime: Migration
    {
      
    }
}
