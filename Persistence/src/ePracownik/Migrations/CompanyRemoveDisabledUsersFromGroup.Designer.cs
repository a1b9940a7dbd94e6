using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
    [Migration("20210315130723_CompanyRemoveDisabledUsersFromGroup")]
    public partial class CompanyRemoveDisabledUsersFromGroup : Migration
    {
    }
}
