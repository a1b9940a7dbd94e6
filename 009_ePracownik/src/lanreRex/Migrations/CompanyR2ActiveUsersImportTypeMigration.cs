using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace lanreRex.Migrations
{
    public partial class CompanyR2ActiveUsersImportTypeMigration : Migration
    {
    }
}
