using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20201113132205_ApplicationAllowChangeDates")]
    public partial class ApplicationAllowChangeDates : Migration
    {
    }
}
