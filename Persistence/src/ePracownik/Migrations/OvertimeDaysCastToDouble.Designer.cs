using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210315082205_OvertimeDaysCastToDouble")]
    public partial class OvertimeDaysCastToDouble : Migration
    {
        public OvertimeDaysCastToDouble()
        {
        }
    }
}
