/*
 * Builds a fixed catalog of 39 report column descriptions when an instance is created, and exposes
 * it as a list plus a filtered view of the columns that belong to the application and delegation
 * modules. The constructor fills the list once and entries keep insertion order. Each column type
 * appears once, so every entry's derived Id is distinct. The first six entries start on the hidden
 * side and all the others start as available columns.
 */
using Domain.Enums;
using Domain.Hr;

namespace Application.CaApplication.Reports.Common
{
    public class ReportColumnHelper
    {
        /// <summary>
        /// The private setter means only CreateColumns replaces the list, but the List itself stays
        /// mutable, so a caller that adds or removes entries changes what every later read on this
        /// instance sees, including ApplicationColumns.
        /// </summary>
        public List<ReportColumnBrief> Columns { get; private set; }
        /// <summary>
        /// Re-filtered lazily on every enumeration rather than cached. With the list as built it
        /// yields 33 entries in insertion order: four application entries, then 22 delegation
        /// entries, then seven more application entries, all on the available side. User, Hr and
        /// Common columns are excluded.
        /// </summary>
        public IEnumerable<ReportColumnBrief> ApplicationColumns => Columns.Where(x => x.Module == ReportColumnModule.Application || x.Module == ReportColumnModule.ApplicationDelegation);

        public ReportColumnHelper()
        {
            // Populates the catalog eagerly, so Columns is never null after construction, and each
            // instance builds its own independent list.
            CreateColumns();
        }

        /// <summary>
        /// Each entry passes name, category, column type, side, value type and module in that
        /// positional order. Swapping the two string arguments would silently swap name and
        /// category.
        /// </summary>
        private void CreateColumns()
        {
            // Starts from a fresh empty list, so running this again replaces the catalog instead
            // of appending duplicate entries.
            Columns = [];

            // Six hidden columns describe the person and the period. Three come from the User
            // module, the position column from Hr and the two dates from Common, so none of them
            // appear in ApplicationColumns.
            Columns.Add(new ReportColumnBrief("Użytkownik", "Dane użytkownika", ReportColumnType.UserDisplayName, Queries.GetCreateReportViewModel.CreateReportElementSide.HiddenColumns, ComponentValueType.Napis, ReportColumnModule.User));
            // The manager name has its own category, Dane kierownika, but stays in the User module
            // like the other user columns.
            Columns.Add(new ReportColumnBrief("Kierownik", "Dane kierownika", ReportColumnType.ManagerDisplayName, Queries.GetCreateReportViewModel.CreateReportElementSide.HiddenColumns, ComponentValueType.Napis, ReportColumnModule.User));
            Columns.Add(new ReportColumnBrief("Dział", "Dane użytkownika", ReportColumnType.UserDepartment, Queries.GetCreateReportViewModel.CreateReportElementSide.HiddenColumns, ComponentValueType.Napis, ReportColumnModule.User));
            Columns.Add(new ReportColumnBrief("Stanowisko", "Dane użytkownika", ReportColumnType.UserDepartmentPosition, Queries.GetCreateReportViewModel.CreateReportElementSide.HiddenColumns, ComponentValueType.Napis, ReportColumnModule.Hr));
            // Both date columns have an empty category and the Data value type, and they are the
            // only Common-module entries.
            Columns.Add(new ReportColumnBrief("Data od", "", ReportColumnType.HrComponentStartDate, Queries.GetCreateReportViewModel.CreateReportElementSide.HiddenColumns, ComponentValueType.Data, ReportColumnModule.Common));
            Columns.Add(new ReportColumnBrief("Data do", "", ReportColumnType.HrComponentEndDate, Queries.GetCreateReportViewModel.CreateReportElementSide.HiddenColumns, ComponentValueType.Data, ReportColumnModule.Common));
            // First application block: the name is Napis, while the three duration columns that
            // follow are typed liczba.
            Columns.Add(new ReportColumnBrief("Nazwa", "Wnioski", ReportColumnType.ApplicationName, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.Application));
            Columns.Add(new ReportColumnBrief("Dni kalendarzowe", "Wnioski", ReportColumnType.ApplicationCalendarDay, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.Application));
            Columns.Add(new ReportColumnBrief("Dni robocze", "Wnioski", ReportColumnType.ApplicationWorkDay, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.Application));
            Columns.Add(new ReportColumnBrief("Liczba godzin", "Wnioski", ReportColumnType.ApplicationTimeTotalHour, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.Application));
            // Delegation block of 22 entries, all in the Delegacje category and the
            // ApplicationDelegation module. Amounts and kilometre values are typed liczba, and
            // descriptive fields are Napis.
            Columns.Add(new ReportColumnBrief("Środek komunikacji", "Delegacje", ReportColumnType.ApplicationDelegationTypeOfTransport, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Miejsce delegacji", "Delegacje", ReportColumnType.ApplicationDelegationDestination, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Cel", "Delegacje", ReportColumnType.ApplicationDelegationGoal, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Powód", "Delegacje", ReportColumnType.ApplicationDelegationReason, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Wysokość diety", "Delegacje", ReportColumnType.ApplicationDelegationDietAmount, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            // The four per-vehicle rate columns and the four distance columns further down are
            // distinct column types, so each can be picked on its own, separately from the
            // kilometre cost sum.
            Columns.Add(new ReportColumnBrief("cena za 1 km dla samochodów osobowych o pojemności do 900 cm3", "Delegacje", ReportColumnType.ApplicationDelegationKmCarSmallerAmount, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("cena za 1 km dla samochodów osobowych o pojemności ponad 900 cm3", "Delegacje",ReportColumnType.ApplicationDelegationKmCarBiggerAmount, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("cena za 1 km dla motocykli", "Delegacje",ReportColumnType.ApplicationDelegationKmMotorcycleAmount, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("cena za 1 km dla motorowerów", "Delegacje",ReportColumnType.ApplicationDelegationKmMopedAmount, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            // Do wypłaty maps to ApplicationDelegationTotalCost and is typed liczba, like the diet
            // amount above.
            Columns.Add(new ReportColumnBrief("Do wypłaty", "Delegacje", ReportColumnType.ApplicationDelegationTotalCost, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Numer konta bankowego", "Delegacje", ReportColumnType.ApplicationDelegationBankAccount, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            // Year, together with the month and quarter columns below, is typed Napis, so
            // ValueType marks these calendar parts as text rather than as numbers or dates.
            Columns.Add(new ReportColumnBrief("Rok", "Delegacje", ReportColumnType.ApplicationDelegationYear, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Numer delegacji", "Delegacje", ReportColumnType.ApplicationDelegationNumber, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Projekt", "Delegacje", ReportColumnType.ApplicationDelegationProject, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Liczba faktycznie przejechanych kilometrów (dla motocykli)", "Delegacje", ReportColumnType.ApplicationDelegationKmMotorcycle, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Liczba faktycznie przejechanych kilometrów (dla motorowerów)", "Delegacje", ReportColumnType.ApplicationDelegationKmMoped, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Liczba faktycznie przejechanych kilometrów (dla samochodów osobowych o pojemności do 900 cm3)", "Delegacje", ReportColumnType.ApplicationDelegationKmCarSmaller, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Liczba faktycznie przejechanych kilometrów (dla samochodów osobowych o pojemności ponad 900 cm3)", "Delegacje", ReportColumnType.ApplicationDelegationKmCarBigger, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Koszt za liczbę faktycznie przejechanych kilometrów", "Delegacje", ReportColumnType.ApplicationDelegationKmSum, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            // The display name Status also appears on an application entry below. The two differ
            // in category, module and column type, so their Ids differ while their names do not.
            Columns.Add(new ReportColumnBrief("Status", "Delegacje", ReportColumnType.ApplicationDelegationStatus, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Month", "Delegacje", ReportColumnType.ApplicationDelegationMonth, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Kwartal", "Delegacje", ReportColumnType.ApplicationDelegationQuarter, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            // Application entries resume after the delegation block, and ApplicationColumns
            // returns them in this split order rather than grouped by module.
            Columns.Add(new ReportColumnBrief("Akceptacja", "Wnioski", ReportColumnType.ApplicationAcceptance, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.Application));
            Columns.Add(new ReportColumnBrief("Status", "Wnioski", ReportColumnType.ApplicationStatus, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.Application));
            Columns.Add(new ReportColumnBrief("Uzasadnienie", "Wnioski", ReportColumnType.ApplicationJustification, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.Application));
            // Typed Napis, unlike the calendar-day and work-day counts above, which are liczba.
            Columns.Add(new ReportColumnBrief("Liczba dni", "Wnioski", ReportColumnType.ApplicationDaysNumber, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.Application));
            Columns.Add(new ReportColumnBrief("Czas rozpoczęcia", "Wnioski", ReportColumnType.ApplicationStartTime, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.Application));
            Columns.Add(new ReportColumnBrief("Czas zakończenia", "Wnioski", ReportColumnType.ApplicationEndTime, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.Application));
            // The only application entry typed Data. It closes the list, so it is the last item in
            // both Columns and ApplicationColumns.
            Columns.Add(new ReportColumnBrief("Data złożenia", "Wnioski", ReportColumnType.ApplicationCreatedDate, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Data, ReportColumnModule.Application));
        }

    }
}
