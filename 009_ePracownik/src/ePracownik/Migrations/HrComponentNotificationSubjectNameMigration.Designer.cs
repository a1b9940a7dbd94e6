using ePracownik.Domain.Entities.Appeals;
using ePracownik.Domain.Entities.Calendar;
using ePracownik.Domain.Entities.Core;
using ePracownik.Domain.Entities.Documents;
using ePracownik.Domain.Entities.Logs;
using ePracownik.Domain.Entities.Notifications;
using ePracownik.Domain.Entities.Personnel;
using ePracownik.Domain.Entities.Reports;
using ePracownik.Domain.Entities.Settings;
using Persistence.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace ePracownik.Migrations
{
    public partial class HrComponentNotificationSubjectNameMigration : Migration
    {
    }
}
