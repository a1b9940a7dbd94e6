/*
 * Holds a fixed catalogue of HR element templates, built in code, along with the factory helpers
 * that assemble it. HrTemplateData.GetHrTemplates builds the whole tree anew on each call. The
 * tree is a list of top-level entries placed by GroupName and GroupOrder, and each entry may carry
 * a Children list of sub-elements made through the HrTemplate.CreateChild overloads or
 * CreateRange. The other two HrTemplateData methods are lookups on that same call: one filters
 * top-level entries by a set of element ids, and the other fetches exactly one top-level entry by
 * id. No state survives between calls, so a caller can change the returned objects without
 * affecting later results.
 */
using Domain.Hr;

namespace Application.Core.Solid.WizardEntities;

/// <summary>
/// A node in the template tree: a top-level entry describes one HR element and its group placement,
/// and its Children hold sub-elements of the same type. The static factories below leave GroupName
/// null and GroupOrder 0, so in the catalogue only top-level entries carry group data.
/// </summary>
public class HrTemplate
{
    /// <summary>
    /// Both lookups in HrTemplateData match on this key. It is distinct among top-level entries in
    /// the catalogue, but child ids repeat across parents; for example, 8300 to 8308 and 8332
    /// appear under all three address entries.
    /// </summary>
    public int ElementId { get; set; }
    public string Name { get; set; }
    public string GroupName { get; set; }
    /// <summary>
    /// In the catalogue each GroupName pairs with one value, from 0 for "Dane podstawowe" to 5 for
    /// "PPK", and entries are listed in ascending order of it; nothing in this file sorts by it.
    /// </summary>
    public short GroupOrder { get; set; }
    /// <summary>
    /// Becomes true only through the currency overload of CreateChild or an initializer; the
    /// catalogue sets it on four children, each together with DecimalPipe "1.2-2".
    /// </summary>
    public bool Currency { get; set; }
    /// <summary>
    /// A format string passed through unchanged. It stays null unless a decimal-pipe overload of
    /// CreateChild or an initializer sets it, and the catalogue uses only "1.2-2" and "1.0-3".
    /// </summary>
    public string DecimalPipe { get; set; }
    public bool VisibleInContactList { get; set; }
    public bool VisibleInUserDetails { get; set; }
    /// <summary>
    /// True in the catalogue only on the three address entries with ElementId 8495, 8328 and 8309;
    /// nothing in this file reads it.
    /// </summary>
    public bool RoleParent { get; set; }
    /// <summary>
    /// Null means no value type was chosen; the catalogue sets only Tel and Email, on four
    /// top-level entries.
    /// </summary>
    public ComponentValueType? ValueType { get; set; }
    /// <summary>
    /// Starts as an empty array from the constructor. Entries that neither set it nor come from a
    /// factory, such as "Zatrudnienie" or "Schemat systemu czasu pracy", keep it empty.
    /// </summary>
    public string[] Roles { get; set; }
    public List<HrTemplate> Children { get; set; }

    /// <summary>
    /// Gives every new instance a non-null, empty Children list and Roles array, so code walking
    /// the tree can iterate both without null checks unless an initializer overwrites them with
    /// null. Assigning ValueType null matches the default of a nullable property.
    /// </summary>
    public HrTemplate()
    {
        ValueType = null;
        Children = new List<HrTemplate>();
        Roles = Array.Empty<string>();
    }

    /// <summary>
    /// Delegates to the params overload with the three default roles "Pracownik", "Kierownik" and
    /// "Specjalista ds. kadr", then sets Currency and DecimalPipe on the result. For example,
    /// ("kwota", true, "1.2-2", 31913, false, true) yields ElementId 31913, Currency true,
    /// DecimalPipe "1.2-2", VisibleInContactList false and VisibleInUserDetails true.
    /// </summary>
    public static HrTemplate CreateChild(string name, bool currency, string decimalPipe, int elementId, bool visibleInContactList, bool visibleInUserDetails)
    {
        var result = CreateChild(name, elementId, visibleInContactList, visibleInUserDetails, "Pracownik", "Kierownik", "Specjalista ds. kadr");
        result.Currency = currency;
        result.DecimalPipe = decimalPipe;

        return result;
    }

    /// <summary>
    /// Works like the currency overload but leaves Currency false. The catalogue calls it with
    /// "1.0-3" for two children of "Bilans urlopowy pełny", each with both visibility flags true.
    /// </summary>
    public static HrTemplate CreateChild(string name, string decimalPipe, int elementId, bool visibleInContactList, bool visibleInUserDetails)
    {
        var result = CreateChild(name, elementId, visibleInContactList, visibleInUserDetails, "Pracownik", "Kierownik", "Specjalista ds. kadr");
        result.DecimalPipe = decimalPipe;

        return result;
    }

    /// <summary>
    /// The shortest form: it uses the three default roles, leaves Currency false and leaves
    /// DecimalPipe null. A call that passes its own role array after these four arguments binds to
    /// the params overload instead, as the children of "Bilans chorób pracownika" do, so those
    /// children get only the two roles they list.
    /// </summary>
    public static HrTemplate CreateChild(string name, int elementId, bool visibleInContactList, bool visibleInUserDetails)
    {
        return CreateChild(name, elementId, visibleInContactList, visibleInUserDetails, 
            "Pracownik",
            "Kierownik",
            "Specjalista ds. kadr");
    }

    /// <summary>
    /// The only overload that constructs an instance; every other overload routes here. Because
    /// roles is a params array, passing an existing array stores that same array reference in
    /// Roles, and passing no roles stores an empty array.
    /// </summary>
    public static HrTemplate CreateChild(string name, int elementId, bool visibleInContactList, bool visibleInUserDetails, params string[] roles)
    {
        return new HrTemplate
        {
            Name = name, ElementId = elementId, VisibleInContactList = visibleInContactList,
            VisibleInUserDetails = visibleInUserDetails, Roles = roles
        };
    }

    /// <summary>
    /// Maps each pair to one child in list order: the Key becomes ElementId, the Value becomes
    /// Name, and every child gets the same visibility flags. The single roles array is handed to
    /// every child, so all children from one call share one array instance. For example, new(8354,
    /// "nazwa skrócona") becomes a child with ElementId 8354 and Name "nazwa skrócona". An empty
    /// list gives an empty result.
    /// </summary>
    public static List<HrTemplate> CreateRange(bool visibleInContactList, bool visibleInUserDetails, List<KeyValuePair<int, string>> elements, string[] roles)
    {
        return elements.Select(el => CreateChild(el.Value, el.Key, visibleInContactList, visibleInUserDetails, roles)).ToList();
    }
}

/// <summary>
/// Static access point to the catalogue; each method below calls GetHrTemplates afresh, so every
/// result is built from new objects.
/// </summary>
public static class HrTemplateData
{

    /// <summary>
    /// Keeps the top-level entries whose ElementId occurs in elementIds, in catalogue order.
    /// Children are never matched on their own and come along only inside a kept parent. Repeated
    /// ids in the input do not duplicate output, unknown ids are ignored, and a null argument
    /// throws. Contains runs once per top-level entry, so a lazily computed sequence may be
    /// enumerated that many times.
    /// </summary>
    public static List<HrTemplate> GetHrTemplates(IEnumerable<int> elementIds) => GetHrTemplates().Where(c => elementIds.Contains(c.ElementId)).ToList();

    /// <summary>
    /// Searches top-level entries only, using Single. An id with no top-level match, such as the
    /// child id 8354, throws InvalidOperationException, and so would an id shared by two top-level
    /// entries; top-level ids in the catalogue are distinct.
    /// </summary>
    public static HrTemplate Find(int elementId) => GetHrTemplates().Single(el => el.ElementId == elementId);

    /// <summary>
    /// Builds the full tree on each call with no caching, so callers own the returned objects.
    /// Top-level entries set their group data and flags directly in initializers. Children come
    /// from CreateRange when all siblings share flags and roles, or from individual CreateChild
    /// calls when some differ. Flags left unset stay false.
    /// </summary>
    public static List<HrTemplate> GetHrTemplates()
    {
        // Entries are listed by GroupOrder from 0 to 5. Every entry with children leaves its own
        // Roles empty, while leaf entries set Roles directly, except "Schemat systemu czasu
        // pracy".
        return new List<HrTemplate>
        {
            new ()
            {
                // Leaves both visibility flags false and limits Roles to "Pracownik". "Schemat
                // systemu czasu pracy" ends up with the same false flags just by leaving them
                // unset.
                GroupOrder = 0, GroupName = "Dane podstawowe", Name = "NIP firmy", ElementId = 8355, VisibleInContactList = false, VisibleInUserDetails = false,
                Roles = new[] { "Pracownik" }
            },
            new ()
            {
                GroupOrder = 0, GroupName = "Dane podstawowe", Name = "Nazwa firmy", ElementId = 8352, VisibleInUserDetails = false, VisibleInContactList = false,
                Children = HrTemplate.CreateRange(true, true, new()
                {
                    new (8354, "nazwa skrócona"),
                    new (8353, "nazwa pełna"),
                }, new[] { "Pracownik" })
            },
            new ()
            {
                GroupOrder = 0, GroupName = "Dane podstawowe", Name = "Numer karty RCP", ElementId = 13933, VisibleInContactList = true, VisibleInUserDetails = true,
                Roles = new[] { "Pracownik", "Specjalista ds. kadr" }
            },
            new ()
            {
                GroupOrder = 0, GroupName = "Dane podstawowe", Name = "PESEL", ElementId = 8322, VisibleInUserDetails = true, Roles = new[] { "Pracownik", "Specjalista ds. kadr" }
            },
            new ()
            {
                GroupOrder = 0, GroupName = "Dane podstawowe", Name = "Telefon komórkowy", ElementId = 14512, VisibleInUserDetails = true, ValueType = ComponentValueType.Tel,
                Roles = new[] { "Pracownik", "Specjalista ds. kadr" }
            },
            new ()
            {
                GroupOrder = 0, GroupName = "Dane podstawowe", Name = "Telefon prywatny", ElementId = 8324, VisibleInUserDetails = true, ValueType = ComponentValueType.Tel,
                Roles = new[] { "Pracownik", "Specjalista ds. kadr" }
            },
            new ()
            {
                GroupOrder = 0, GroupName = "Dane podstawowe", Name = "Telefon służbowy", ElementId = 14511, VisibleInUserDetails = true, ValueType = ComponentValueType.Tel,
                Roles = new[] { "Pracownik", "Specjalista ds. kadr" }
            },
            new ()
            {
                GroupOrder = 0, GroupName = "Dane podstawowe", Name = "Numer ewidencyjny", ElementId = 14514, VisibleInUserDetails = true,
                Roles = new[] { "Pracownik", "Specjalista ds. kadr" }
            },
            new ()
            {
                GroupOrder = 0, GroupName = "Dane podstawowe", Name = "E-mail pracownika", ElementId = 14513, VisibleInUserDetails = true, ValueType = ComponentValueType.Email, VisibleInContactList = true,
                Roles = new[] { "Pracownik", "Specjalista ds. kadr" }
            },
            new ()
            {
                GroupOrder = 0, GroupName = "Dane podstawowe", Name = "Konto bankowe", ElementId = 8334, VisibleInUserDetails = true,
                Children = HrTemplate.CreateRange(true, true, new()
                {
                    new (8335, "nazwa banku"),
                    new (8336, "nr konta"),
                }, new[] { "Pracownik", "Specjalista ds. kadr" })
            },
            new ()
            {
                GroupOrder = 0, GroupName = "Dane podstawowe", Name = "Dane o kasie chorych / NFZ", ElementId = 13351, VisibleInUserDetails = true,
                Children = HrTemplate.CreateRange(true, true, new()
                {
                    new (13367, "data przystąpienia do kasy chorych / NFZ"),
                    new (13375, "kasa chorych / NFZ")
                }, new[] { "Pracownik", "Specjalista ds. kadr" })
            },
            new ()
            {
                GroupOrder = 0, GroupName = "Dane podstawowe", Name = "Urodzony", ElementId = 8319, VisibleInUserDetails = true,
                Children = HrTemplate.CreateRange(true, true, new()
                {
                    new (8321, "imię matki"),
                    new (8333, "nazwisko panieńskie matki"),
                    new (8320, "imię ojca"),
                    new (8318, "data urodzenia")
                }, new[] { "Pracownik", "Specjalista ds. kadr" })
            },
            new ()
            {
                GroupOrder = 0, GroupName = "Dane podstawowe", Name = "Obowiązkowe ub.społeczne i zdrowotne", ElementId = 13354, VisibleInUserDetails = true,
                Children = HrTemplate.CreateRange(true, true, new()
                {
                    new (13382, "ub. emerytalne obowiązkowe ?"),
                    new (13383, "ub. rentowe obowiązkowe ?"),
                    new (13381, "ub. chorobowe obowiązkowe ?"),
                    new (13384, "ub. wypadkowe obowiązkowe?"),
                    new (13365, "data od: (ub. społeczne)"),
                    new (13366, "data od: (ub. zdrowotne)"),
                }, new[] { "Pracownik", "Specjalista ds. kadr" })
            },
            new ()
            {
                GroupOrder = 0, GroupName = "Dane podstawowe", Name = "Tytuł ubezpieczenia (zgłoszenie)", ElementId = 13323, VisibleInUserDetails = true,
                Children = HrTemplate.CreateRange(true, true, new()
                {
                    new (13333, "tytuł ubezpieczenia")
                }, new[] { "Pracownik", "Specjalista ds. kadr" })
            },
            new ()
            {
                GroupOrder = 0, GroupName = "Dane podstawowe", Name = "US", ElementId = 8337, VisibleInUserDetails = true,
                Roles = new[] { "Pracownik", "Specjalista ds. kadr" }
            },
            new ()
            {
                GroupOrder = 0, GroupName = "Dane podstawowe", Name = "Zatrudnienie", ElementId = 8327, VisibleInUserDetails = true,
                Children = new()
                {
                    HrTemplate.CreateChild("data rozpoczęcia", 8325, false, true),
                    HrTemplate.CreateChild("data zakończenia", 8326, false, true),
                }
            },
            new ()
            {
                GroupOrder = 1, GroupName = "Adresy", Name = "Adres do korespondencji", ElementId = 8495, VisibleInUserDetails = true, RoleParent = true,
                Children = HrTemplate.CreateRange(true, true, new()
                {
                    new(8300, "ulica"),
                    new(8301, "nr domu"),
                    new(8302, "nr lokalu"),
                    new(8304, "kod pocztowy"),
                    new(8305, "poczta"),
                    new(8306, "gmina"),
                    new(8332, "powiat"),
                    new(8307, "województwo"),
                    new(8308, "kraj"),
                    new(8303, "miejscowość"),
                }, new[] { "Pracownik", "Specjalista ds. kadr" })
            },
            new ()
            {
                GroupOrder = 1, GroupName = "Adresy", Name = "Adres do deklaracji PIT", ElementId = 15667, VisibleInUserDetails = true,
                Roles = new[] { "Pracownik", "Specjalista ds. kadr" }
            },
            new ()
            {
                GroupOrder = 1, GroupName = "Adresy", Name = "Adres tymczasowy", ElementId = 8328, VisibleInUserDetails = true, RoleParent = true,
                Children = HrTemplate.CreateRange(true, true, new()
                {
                    new(8300, "ulica"),
                    new(8301, "nr domu"),
                    new(8302, "nr lokalu"),
                    new(8304, "kod pocztowy"),
                    new(8305, "poczta"),
                    new(8306, "gmina"),
                    new(8332, "powiat"),
                    new(8307, "województwo"),
                    new(8308, "kraj"),
                    new(8303, "miejscowość"),
                }, new[] { "Pracownik", "Specjalista ds. kadr" })
            },
            new ()
            {
                GroupOrder = 1, GroupName = "Adresy", Name = "Adres zameldowania", ElementId = 8309, VisibleInUserDetails = true, RoleParent = true,
                Children = HrTemplate.CreateRange(true, true, new()
                {
                    new(8300, "ulica"),
                    new(8301, "nr domu"),
                    new(8302, "nr lokalu"),
                    new(8304, "kod pocztowy"),
                    new(8305, "poczta"),
                    new(8306, "gmina"),
                    new(8332, "powiat"),
                    new(8307, "województwo"),
                    new(8308, "kraj"),
                    new(8303, "miejscowość"),
                }, new[] { "Pracownik", "Specjalista ds. kadr" })
            },
            new ()
            {
                GroupOrder = 2, GroupName = "Umowy", Name = "Umowa o pracę", ElementId = 8489, VisibleInUserDetails = true,
                Children = new()
                {
                    HrTemplate.CreateChild("stosunek pracy", 8488, false, true),
                    HrTemplate.CreateChild("wymiar czasu pracy", 8490, false, true),
                    HrTemplate.CreateChild("kwota wynagrodzenia zasadniczego", true, "1.2-2", 13465, false, true),
                    HrTemplate.CreateChild("kwota wynagrodzenia za godzinę", true, "1.2-2", 8528, false, true),
                    HrTemplate.CreateChild("stanowisko", 8397, false, true),
                    HrTemplate.CreateChild("data rozpoczęcia pracy", 8512, false, true),
                    HrTemplate.CreateChild("data zakończenia pracy", 8513, false, true),
                }
            },
            new ()
            {
                GroupOrder = 2, GroupName = "Umowy", Name = "Umowa zlecenia", ElementId = 13562, VisibleInUserDetails = true,
                Children = new()
                {
                    HrTemplate.CreateChild("kwota", true, "1.2-2", 31913, false, true),
                    HrTemplate.CreateChild("do rozliczenia", 31900, false, true),
                    HrTemplate.CreateChild("zaległości", 31901, false, true),
                    HrTemplate.CreateChild("kwota wynagrodzenia za godzinę", true, "1.2-2", 8528, false, true),
                    HrTemplate.CreateChild("data rozpoczęcia", 8325, false, true),
                    HrTemplate.CreateChild("data zakończenia", 8326, false, true),
                    HrTemplate.CreateChild("praca do wykonania", 8506, false, true),
                }
            },
            new ()
            {
                GroupOrder = 2, GroupName = "Umowy", Name = "Schemat systemu czasu pracy", ElementId = 15000
            },
            new ()
            {
                GroupOrder = 3, GroupName = "Bilanse", Name = "Bilans urlopowy pełny", ElementId = 14211, VisibleInContactList = true, VisibleInUserDetails = true,
                Children = new()
                {
                    HrTemplate.CreateChild("wymiar urlopu przysługujący", 14217, false, true),
                    HrTemplate.CreateChild("pozostało urlopu", "1.0-3", 14206, true, true),
                    HrTemplate.CreateChild("pozostało godzin urlopu", 14290, false, true),
                    HrTemplate.CreateChild("pozostało na żądanie", "1.0-3", 14205, true, true),
                    HrTemplate.CreateChild("pozostało dni opieki", 14237, true, true),
                    HrTemplate.CreateChild("pozostało godzin opieki", 15619, true, true),
                    HrTemplate.CreateChild("wykorzystano dni opieki", 14241, false, true),
                    HrTemplate.CreateChild("dodatkowy wymiar urlopu", 14231, false, true),
                    HrTemplate.CreateChild("wymiar urlopu zaległego", 15429, false, true),
                    HrTemplate.CreateChild("przysługuje na żądanie", 14207, false, true),
                    HrTemplate.CreateChild("przysługuje dni opieki", 14238, false, true),
                    HrTemplate.CreateChild("przysługuje godzin opieki", 15615, false, true),
                    HrTemplate.CreateChild("wykorzystano urlopu", 14242, false, true),
                    HrTemplate.CreateChild("wykorzystano urlopu bezpłatnego", 14706, false, true),
                    HrTemplate.CreateChild("wykorzystano na żądanie", 14239, false, true),
                    HrTemplate.CreateChild("wykorzystano okolicznościowego", 14242, false, true),
                }
            },
            new ()
            {
                GroupOrder = 3, GroupName = "Bilanse", Name = "Bilans chorób pracownika", ElementId = 14321, VisibleInUserDetails = true,
                Children = new()
                {
                    HrTemplate.CreateChild("łączna liczba dni choroby", 14384, false, true, new[] { "Pracownik", "Specjalista ds. kadr" }),
                    HrTemplate.CreateChild("wykorzystano dni opieki nad chorym członkiem rodziny", 14385, false, true, new[] { "Pracownik", "Specjalista ds. kadr" }),
                    HrTemplate.CreateChild("wykorzystano dni opieki nad dzieckiem", 14386, false, true, new[] { "Pracownik", "Specjalista ds. kadr" }),
                    HrTemplate.CreateChild("wykorzystano dni opieki łącznie", 15051, false, true, new[] { "Pracownik", "Specjalista ds. kadr" }),
                    HrTemplate.CreateChild("pozostało dni opieki nad chorym członkiem rodziny", 15049, false, true, new[] { "Pracownik", "Specjalista ds. kadr" }),
                    HrTemplate.CreateChild("pozostało dni opieki nad dzieckiem", 15050, false, true, new[] { "Pracownik", "Specjalista ds. kadr" }),
                }
            },
            new ()
            {
                GroupOrder = 4, GroupName = "Badania i szkolenia", Name = "Badania lekarskie", ElementId = 15656, VisibleInUserDetails = true,
                Children = HrTemplate.CreateRange(true, true, new()
                {
                    new(15659, "rodzaj badania"),
                    new(15657, "data wykonania"),
                    new(15658, "data następnego badania"),
                }, new[] { "Pracownik", "Specjalista ds. kadr" })
            },
            new ()
            {
                GroupOrder = 4, GroupName = "Badania i szkolenia", Name = "Szkolenie BHP", ElementId = 14651, VisibleInUserDetails = true,
                Children = HrTemplate.CreateRange(true, true, new()
                {
                    new(14650, "data od"),
                    new(14648, "data do"),
                    new(14646, "prowadzący instruktaż"),
                    new(14647, "rodzaj instruktażu"),
                    new(14649, "stanowisko pracy")
                }, new[] { "Pracownik", "Specjalista ds. kadr" })
            },
            new ()
            {
                GroupOrder = 5, GroupName = "PPK", Name = "PPK uczestnika", ElementId = 15838, VisibleInUserDetails = true,
                Children = HrTemplate.CreateRange(true, true, new ()
                {
                    new (15906, "data zmiany PPK"),
                    new (15833, "status PPK"),
                    new (15834, "% wpłaty podstawowej pracownik"),
                    new (15835, "% wpłaty podstawowej firma"),
                    new (15836, "% wpłaty dodatkowej pracownik"),
                    new (15837, "% wpłaty dodatkowej firma"),
                    new (16091, "Pierwsza deklaracja wpłaty dodatkowej pracownika"),
                }, new [] { "Pracownik", "Specjalista ds. kadr" })
            }
        };
    }
}
