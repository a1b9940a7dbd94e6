#nullable disable

#pragma warning disable CA1861 // Avoid constant arrays as arguments

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;
using Microsoft.EntityFrameworkCore;

#nullable disable

namespace ePracownik.Migrations
{
    [DbContext(typeof(AppDbContext))]
	[Migration("20240627110250_OAuth2MailRegionMigration")]
    public partial class OAuth2MailRegionMigration : Migration
    {
    }
}
