using Domain.Enums;
using Domain.Hr;

namespace Application.CaApplication.Reports.Common
{
    /// <summary>
    /// Holds the fixed column catalogue. Every instance builds its own list, so changes to one
    /// instance's Columns or its entries do not affect other instances.
    /// </summary>
    public class ReportColumnHelper
    {
        /// <summary>
        /// The list is filled in the constructor and is never null afterwards. Callers can still
        /// add, remove or edit entries, because the list itself is mutable.
        /// </summary>
        public List<ReportColumnBrief> Columns { get; private set; }
        /// <summary>
        /// Evaluated lazily on each enumeration, so it reflects the current contents of Columns. It
        /// keeps both plain request columns and business-trip columns. User, Hr and Common columns
        /// are excluded, which includes the two date columns.
        /// </summary>
        public IEnumerable<ReportColumnBrief> ApplicationColumns => Columns.Where(x => x.Module == ReportColumnModule.Application || x.Module == ReportColumnModule.ApplicationDelegation);

        public ReportColumnHelper()
        {
            CreateColumns();
        }

        /// <summary>
        /// Insertion order is the catalogue order that callers see through Columns and
        /// ApplicationColumns. Nothing here sorts the entries, so moving a line changes that order.
        /// </summary>
        private void CreateColumns()
        {
            // Starts from a fresh list, so calling this again replaces the catalogue instead of
            // appending duplicates.
            Columns = [];

            // The user, manager, department and position columns start in HiddenColumns, while the
            // request and trip columns start in AvailableColumns. Position is tagged Hr even
            // though its category matches the user columns.
            Columns.Add(new ReportColumnBrief("Użytkownik", "Dane użytkownika", ReportColumnType.Uzytkownik, Queries.GetCreateReportViewModel.CreateReportElementSide.HiddenColumns, ComponentValueType.Napis, ReportColumnModule.User));
            Columns.Add(new ReportColumnBrief("Kierownik", "Dane kierownika", ReportColumnType.Kierownik, Queries.GetCreateReportViewModel.CreateReportElementSide.HiddenColumns, ComponentValueType.Napis, ReportColumnModule.User));
            Columns.Add(new ReportColumnBrief("Dział", "Dane użytkownika", ReportColumnType.Dzial, Queries.GetCreateReportViewModel.CreateReportElementSide.HiddenColumns, ComponentValueType.Napis, ReportColumnModule.User));
            Columns.Add(new ReportColumnBrief("Stanowisko", "Dane użytkownika", ReportColumnType.Stanowisko, Queries.GetCreateReportViewModel.CreateReportElementSide.HiddenColumns, ComponentValueType.Napis, ReportColumnModule.Hr));
            // The date-range columns have an empty category and belong to Common. They are
            // therefore left out of ApplicationColumns.
            Columns.Add(new ReportColumnBrief("Data od", "", ReportColumnType.DataFrom, Queries.GetCreateReportViewModel.CreateReportElementSide.HiddenColumns, ComponentValueType.Data, ReportColumnModule.Common));
            Columns.Add(new ReportColumnBrief("Data do", "", ReportColumnType.DataTo, Queries.GetCreateReportViewModel.CreateReportElementSide.HiddenColumns, ComponentValueType.Data, ReportColumnModule.Common));
            // The label "Nazwa" is shown for the Typ_Wniosku column type. Label and enum name are
            // independent, so lookups must use ReportColumnType or Id, not Name.
            Columns.Add(new ReportColumnBrief("Nazwa", "Wnioski", ReportColumnType.Typ_Wniosku, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.Application));
            Columns.Add(new ReportColumnBrief("Dni kalendarzowe", "Wnioski", ReportColumnType.Dni_Kalendarzowe, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.Application));
            Columns.Add(new ReportColumnBrief("Dni robocze", "Wnioski", ReportColumnType.Dni_Robocze, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.Application));
            Columns.Add(new ReportColumnBrief("Liczba godzin", "Wnioski", ReportColumnType.Godziny_Liczba, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.Application));
            Columns.Add(new ReportColumnBrief("Środek komunikacji", "Delegacje", ReportColumnType.Delegacja_Transport, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Miejsce delegacji", "Delegacje", ReportColumnType.Delegacja_Miejsce_Delegacji, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Cel", "Delegacje", ReportColumnType.Delegacja_Cel, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Powód", "Delegacje", ReportColumnType.Delegacja_Powod, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Wysokość diety", "Delegacje", ReportColumnType.Delegacja_Wysokosc_Diety, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            // The per-kilometre rate columns are Number values. Each vehicle class has its own
            // column type.
            Columns.Add(new ReportColumnBrief("cena za 1 km dla samochodów osobowych o pojemności do 900 cm3", "Delegacje", ReportColumnType.Delegacja_Cena_Za_Kilometr_Do_900_CM3, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("cena za 1 km dla samochodów osobowych o pojemności ponad 900 cm3", "Delegacje",ReportColumnType.Delegacja_Cena_Za_Kilometr_Ponad_900_CM3, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("cena za 1 km dla motocykli", "Delegacje",ReportColumnType.Delegacja_Cena_Za_Kilometr_Motocykl, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("cena za 1 km dla motorowerów", "Delegacje",ReportColumnType.Delegacja_Cena_Za_Kilometr_Motorower, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Do wypłaty", "Delegacje", ReportColumnType.Delegacja_Do_Wyplaty, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Numer konta bankowego", "Delegacje", ReportColumnType.Delegacja_Numer_Bankowy, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Rok", "Delegacje", ReportColumnType.Delegacja_Rok, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Numer delegacji", "Delegacje", ReportColumnType.Delegacja_Numer_Delegacji, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Projekt", "Delegacje", ReportColumnType.Delegacja_Projekt, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            // Each kilometre column is a separate Number column per vehicle class.
            Columns.Add(new ReportColumnBrief("Liczba faktycznie przejechanych kilometrów (dla motocykli)", "Delegacje", ReportColumnType.Delegacja_Liczba_Kilometrow_Motocykl, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Liczba faktycznie przejechanych kilometrów (dla motorowerów)", "Delegacje", ReportColumnType.Delegacja_Liczba_Kilometrow_Motorower, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            // The label and the enum member name give different capacity figures. Anything keyed
            // on the type follows the enum member, while the user sees the label.
            Columns.Add(new ReportColumnBrief("Liczba faktycznie przejechanych kilometrów (dla samochodów osobowych o pojemności do 900 cm3)", "Delegacje", ReportColumnType.Delegacja_Liczba_Kilometrow_Do_500_CM3, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Liczba faktycznie przejechanych kilometrów (dla samochodów osobowych o pojemności ponad 900 cm3)", "Delegacje", ReportColumnType.Delegacja_Liczba_Kilometrow_Ponad_500_CM3, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            // A single cost column covers all vehicle classes.
            Columns.Add(new ReportColumnBrief("Koszt za liczbę faktycznie przejechanych kilometrów", "Delegacje", ReportColumnType.Delegacja_Koszt_Za_Liczbe_Kilometrow, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.liczba, ReportColumnModule.ApplicationDelegation));
            // The label "Status" also appears for the request module further down. Names are not
            // unique, so Name cannot serve as a key.
            Columns.Add(new ReportColumnBrief("Status", "Delegacje", ReportColumnType.Delegacja_Status, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            // Month and quarter are String values, not Number, so they are handled as text
            // wherever ValueType decides formatting or filtering.
            Columns.Add(new ReportColumnBrief("Month", "Delegacje", ReportColumnType.Delegacja_Month, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Kwartal", "Delegacje", ReportColumnType.Delegacja_Quarter, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.ApplicationDelegation));
            Columns.Add(new ReportColumnBrief("Akceptacja", "Wnioski", ReportColumnType.Akceptacja, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.Application));
            Columns.Add(new ReportColumnBrief("Status", "Wnioski", ReportColumnType.Status, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.Application));
            Columns.Add(new ReportColumnBrief("Uzasadnienie", "Wnioski", ReportColumnType.Uzasadnienie, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.Application));
            // The day count here is typed as String, unlike the Number-typed calendar and working
            // day columns above.
            Columns.Add(new ReportColumnBrief("Liczba dni", "Wnioski", ReportColumnType.Liczba_Dni, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.Application));
            // Start and end times are String values rather than Date.
            Columns.Add(new ReportColumnBrief("Czas rozpoczęcia", "Wnioski", ReportColumnType.Czas_Rozpoczecia, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.Application));
            Columns.Add(new ReportColumnBrief("Czas zakończenia", "Wnioski", ReportColumnType.Czas_Zakonczenia, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Napis, ReportColumnModule.Application));
            // The submission date maps to the Created column type and is the only Date-typed
            // column in the request module.
            Columns.Add(new ReportColumnBrief("Data złożenia", "Wnioski", ReportColumnType.Created, Queries.GetCreateReportViewModel.CreateReportElementSide.AvailableColumns, ComponentValueType.Data, ReportColumnModule.Application));
        }

    }
}
