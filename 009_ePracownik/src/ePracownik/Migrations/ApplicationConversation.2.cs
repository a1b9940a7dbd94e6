using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Persistence.Database;

namespace ePracownik.Migrations
{
    public partial class ApplicationConversation : Migration
    {
    }
}
