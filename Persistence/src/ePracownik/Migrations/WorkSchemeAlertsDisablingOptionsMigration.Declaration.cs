using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;

#nullable disable

namespace ePracownik.Migrations
{
    public partial class WorkSchemeAlertsDisablingOptionsMigration : Migration
    { }
}
