using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#pragma warning disable 1591

namespace ePracownik.Migrations
{
    public partial class UserApplicationHrItemAcceptanceHistory : Migration
    {
    }
}
