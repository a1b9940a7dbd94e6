using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Persistence.Database;

#nullable disable

namespace ePracownik.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(AppDbContext))]
    [Migration("20250918164720_SmsFallbackToApplicationsAndEmailSettingsToEventNotifications")]
    public partial class SmsFallbackToApplicationsAndEmailSettingsToEventNotifications : Migration {}
}
