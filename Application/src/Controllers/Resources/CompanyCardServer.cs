/*
 * Gathers a company's ERP and database link settings: connection and ERP credentials, API and file
 * paths, optional restrict start dates, previous and next month counts for calendar calculation,
 * switches for skipping or auto-removing imported data, and the integrator with its options.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Domain;
using Domain.Common;
using Domain.Enums;
using Domain.Helpers;

namespace Application.Controllers.Resources
{
    public class CompanyCardServer
    {
        public bool UseErp { get; set; }

        public string Server { get; set; }

        public string InitialCatalog { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public string UserErp { get; set; }

        public string PasswordErp { get; set; }

        public string UserTemplate { get; set; }       

        public string ErpApiPath { get; set; }

        public string ErpFilePath { get; set; }

        public bool RemoveDisabledUsersFromGroup { get; set; }


        /// <summary>
        /// Each restrict start date is nullable; null means no start date is set for that area.
        /// </summary>
        public UnixTimestamp? SchedulesRestrictStartDate { get; set; }

        public UnixTimestamp? ApplicationRestrictStartDate { get; set; }

        public UnixTimestamp? HrDataRestrictStartDate { get; set; }

        /// <summary>
        /// Defaults give one previous month and twelve next months when no value is supplied.
        /// </summary>
        public int CalendarCalculationPrevMonths { get; set; } = 1;
        
        public int CalendarCalculationNextMonths { get; set; } = 12;

        public bool SchedulesOldValuesAutoRemove { get; set; }

        public bool UseKiPScheduleSyncV2 { get; set; }
        
        public bool ApplicationOldValuesAutoRemove { get; set; }

        
        public bool ErpSkipSchedules { get; set; }

        
        public bool ErpSkipApplications { get; set; }
        
        public bool ErpSkipHrData { get; set; }
        
        public bool ErpSkipMedicalExams { get; set; }

        public bool ErpSkipExportSchedulesBeforeImport { get; set; }

        public bool ErpFlatStructure { get; set; }

        public DataOrigin ApplicationOldValuesAutoRemoveOrigin { get; set; }

        public IntegratorType Integrator { get; set; }

        public ErpIntegratorDomain[] IntegratorOptions { get; set; }

        public bool R2ActiveUsersWww { get; set; }

        /// <summary>
        /// This is the System.Text.Json JsonIgnore, so System.Text.Json leaves this raw value out
        /// of its output.
        /// </summary>
        [JsonIgnore] public int RawR2ActiveUsersImportType { get; set; }

        /// <summary>
        /// A set, so a repeated agreement type is held once; it starts empty.
        /// </summary>
        public HashSet<R2ActiveUsersImportType> R2ActiveUsersAgreementTypes { get; set; }= new HashSet<R2ActiveUsersImportType>();
    }
}
