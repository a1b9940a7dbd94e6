using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20211005133459_PasswordHistoryCreatedDate")]
    public partial class PasswordHistoryCreatedDate : Migration
    {
    }
}
