using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;
#nullable disable
namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20220216124348_AbsenceApplicationConfiguration")]
    public partial class AbsenceApplicationConfiguration : Migration
    {
        public AbsenceApplicationConfiguration()
        {
        }
    }
}
