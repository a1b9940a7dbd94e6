using Persistence.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20200821102522_PatternPeriodSystemCreatedDate")]
    public partial class PatternPeriodSystemCreatedDate : Migration
    {
    }
}
