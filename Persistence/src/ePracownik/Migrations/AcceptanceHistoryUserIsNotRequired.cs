using Persistence.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210714111708_AcceptanceHistoryUserIsNotRequired")]
    public partial class AcceptanceHistoryUserIsNotRequired : Migration
    {
    }
}
