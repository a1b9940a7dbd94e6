/*
 * Builds one of two fixed payroll-slip layouts in memory, picked by integrator type, as a list of
 * sections made of columns, rows and ERP-linked elements. The constructor is the only place that
 * fills Sections: it runs SeedData for IntegratorType.Default or SeedR2Data for
 * IntegratorType.LorvomexR2P, and each seeder replaces Sections with a fresh two-section list.
 * Both layouts have the same shape. First comes a header section with Order 1 holding employee and
 * employer blocks, then a section with Order 2 whose rows are generated from local id lists, where
 * each element's Order is its position in its list. GetSections returns that same list to callers.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.Enums;
using Domain.SalaryConfigurations;

namespace Application.Core.Solid.WizardEntities
{
    /// <summary>
    /// Holds one seeded template. Seeding runs once, in the constructor, and there is no method to
    /// reseed, so a layout for another integrator type needs a new instance.
    /// </summary>
    public class PayrollTemplateData
    {

        /// <summary>
        /// Null until a seeder runs, and stays null when the constructor gets an integrator type
        /// other than the two it checks. The setter is private, so only the seeders assign it, but
        /// the list itself is mutable and shared with every caller of GetSections.
        /// </summary>
        public List<PayrollTemplateSection> Sections { get; private set; }
        /// <summary>
        /// Picks the seeder by exact enum comparison. Any other IntegratorType value falls through
        /// both branches without an exception and leaves Sections null, so callers must handle a
        /// null list for unsupported integrators.
        /// </summary>
        public PayrollTemplateData(IntegratorType integratorType)
        {
            if (integratorType == IntegratorType.Default)
            {
                SeedData();
            }
            else if (integratorType == IntegratorType.LorvomexR2P)
            {
                SeedR2Data();
            }
        }
        /// <summary>
        /// Returns the same reference as the Sections property, not a copy. Changes a caller makes
        /// to sections, columns, rows or elements are seen by every other holder of this instance,
        /// and the result is null for an unsupported integrator type.
        /// </summary>
        public List<PayrollTemplateSection> GetSections()
        {
            return Sections;
        }

        /// <summary>
        /// Fills the Default layout. The header section is written out element by element with
        /// explicit Order values, while the second section is generated from the local id lists
        /// declared below, so there element order follows list position. The locals are used only
        /// inside this method.
        /// </summary>
        private void SeedData()
        {
            // The 2 here is only an initial capacity, as are the numbers passed to every other
            // sized list in this file. List grows past its capacity without error, so these
            // numbers neither cap nor check how many items are added.
            Sections = new List<PayrollTemplateSection>(2);
            // Header section. The percent-delimited tokens in Title and SubTitle are stored as
            // literal text, and nothing in this class substitutes them, so whatever renders the
            // template has to replace them.
            Sections.Add(new PayrollTemplateSection()
            {
                Title = "Pasek płacowy za %month% %year%",
                SubTitle = "Grupowanie: %grouping% %period%",
                Order = 1,
                Type = SalaryConfigurationType.Payroll,
                Columns = new List<PayrollTemplateColumn>(2)
                {
                    new PayrollTemplateColumn(1)
                    {
                        // Rows in the employee column are a titled BasicTable row followed by two
                        // ElementList rows built with the two-argument row constructor, which
                        // takes no title. The trailing integer of each row constructor is 0, 1 and
                        // 2, ascending in the order the rows are listed.
                        Rows = new List<PayrollTemplateRow>(3)
                        {
                            new PayrollTemplateRow("BasicTable", "Dane pracownika", 0),
                            new PayrollTemplateRow("ElementList",1)
                            {
                                Elements = new List<PayrollTemplateElement>(3)
                                {
                                    new PayrollTemplateElement()
                                    {
                                        // Header elements set Order explicitly instead of taking
                                        // it from list position, so this first element has Order
                                        // 2, not 0. HideZeroValues, Type, CalculateType and Flex
                                        // are all assigned by hand rather than through the
                                        // three-argument element constructor used in the second
                                        // section.
                                        ErpId = 8322,
                                        ParentErpId = null,
                                        HideZeroValues = true,
                                        Type = SalaryConfigurationRowElementType.Element,
                                        Order = 2,
                                        CalculateType = CalculateType.Never,
                                        Flex = null
                                    },
                                    new PayrollTemplateElement()
                                    {
                                        ErpId = 8490,
                                        ParentErpId = 8489,
                                        HideZeroValues = true,
                                        Type = SalaryConfigurationRowElementType.Element,
                                        Order = 3,
                                        CalculateType = CalculateType.Sum,
                                        Flex = null
                                    },
                                    new PayrollTemplateElement()
                                    {
                                        ErpId = 8337,
                                        ParentErpId = 8489,
                                        HideZeroValues = true,
                                        Type = SalaryConfigurationRowElementType.Element,
                                        Order = 4,
                                        CalculateType = CalculateType.Sum,
                                        Flex =null
                                    }
                                }
                            },
                            new PayrollTemplateRow("ElementList",2)
                            {
                                Elements = new List<PayrollTemplateElement>()
                                {
                                    new PayrollTemplateElement()
                                    {
                                        // In this row Order runs 1 and 2 again, so Order ranks
                                        // elements only inside their own row. Both elements here
                                        // name a ParentErpId, whereas the first element of the
                                        // previous row has a null parent and CalculateType.Never.
                                        ErpId = 13375,
                                        ParentErpId = 13351,
                                        HideZeroValues = true,
                                        Type = SalaryConfigurationRowElementType.Element,
                                        Order = 1,
                                        CalculateType = CalculateType.Sum,
                                        Flex = null
                                    },
                                    new PayrollTemplateElement()
                                    {
                                        ErpId = 13333,
                                        ParentErpId = 13323,
                                        HideZeroValues = true,
                                        Type =  SalaryConfigurationRowElementType.Element,
                                        Order = 2,
                                        CalculateType = CalculateType.Sum,
                                        Flex = null
                                    }
                                }
                            }
                        }
                    },
                    new PayrollTemplateColumn(2,30)
                    {
                        Rows = new List<PayrollTemplateRow>(3)
                        {
                            new PayrollTemplateRow("BasicTable", "Dane pracodawcy", 1 ),
                            new PayrollTemplateRow("ElementList", 2)
                            {
                                Elements = new List<PayrollTemplateElement>()
                                {
                                    new PayrollTemplateElement()
                                    {
                                        // The employer column's two ElementList rows each hold one
                                        // element. Both use CalculateType.Sum and HideZeroValues
                                        // true, the first with a ParentErpId and the second with
                                        // none.
                                        ErpId = 8353,
                                        ParentErpId = 8352,
                                        HideZeroValues = true,
                                        Type =  SalaryConfigurationRowElementType.Element,
                                        Order = 1,
                                        CalculateType = CalculateType.Sum,
                                        Flex = null
                                    }
                                }
                            },
                            new PayrollTemplateRow("ElementList",3)
                            {
                                Elements = new List<PayrollTemplateElement>()
                                {
                                    new PayrollTemplateElement()
                                    {
                                        // Order starts again at 1 for this row's single element,
                                        // matching the per-row ranking of the rows above.
                                        ErpId = 8355,
                                        ParentErpId = null,
                                        HideZeroValues = true,
                                        Type = SalaryConfigurationRowElementType.Element,
                                        Order = 1,
                                        CalculateType = CalculateType.Sum,
                                        Flex = null
                                    }
                                }
                            }
                        }
                    }
                }
            });
            // Ids for the Wynagrodzenie row of the second section. Each id's position becomes its
            // element's Order, so the first id gets Order 0 and the tenth gets Order 9. Inserting
            // or removing an id shifts the Order of every id after it.
            List<int> accountId = new List<int>(93)
            {
                11110,
                11120,
                11130,
                13985,
                16083,
                13749,
                15158,
                13623,
                1230,
                1240,
                1192,
                15469,
                15468,
                14530,
                15068,
                13435,
                15066,
                14531,
                15069,
                13441,
                15067,
                13464,
                14981,
                14936,
                15136,
                15143,
                15139,
                14978,
                1220,
                1200,
                13393,
                1210,
                1250,
                13879,
                15160,
                1090,
                15731,
                15733,
                15734,
                15705,
                15706,
                15701,
                15678,
                15415,
                15413,
                14598,
                13758,
                1050,
                1051,
                1052,
                1053,
                13459,
                13626,
                13625,
                13460,
                13461,
                11010,
                11020,
                11030,
                16096,
                16097,
                16099,
                16082,
                1040,
                15169,
                15168,
                15190,
                15183,
                15184,
                15170,
                15634,
                15635,
                1930,
                14095,
                15595,
                16082,
                13753,
                1194,
                1193,
                1195,
                13397,
                13636,
                13993,
                1010,
                16100,
                2800,
                2803,
                13832,
                13668,
                14699,
                14791,
                13576,
                13971
            };

            // Ids for the row titled Choroby, zasiłki, urlopy. As with every plain int list here,
            // only position matters, giving Orders 0 up to count minus one.
            List<int> choroby = new List<int>(24)
            {
                15530,
                13415,
                13417,
                13491,
                14012,
                14111,
                14107,
                15558,
                14109,
                14110,
                14101,
                13993,
                15435,
                15434,
                14132,
                14133,
                14124,
                14125,
                14126,
                14127,
                14128,
                14129,
                14130,
                14131
            };
            // Ids for the Pomniejszenia row. The four entries get Orders 0 to 3, with 13636 first
            // and 16096 last.
            List<int> pomniejszenia = new List<int>(4)
            {
                13636,
                14134,
                14135,
                16096
            };
            // The two ids of the RAZEM BRUTTO row: 13986 gets Order 0 and 5011 gets Order 1.
            List<int> razem = new List<int>(2)
            {
                13986,
                5011
            };
            // Ids for the Dodatkowe świadczenia row. The seven entries map to Orders 0 to 6 in the
            // order written.
            List<int> additional = new List<int>(7) { 15827, 15825, 15829, 15839, 15840, 15850, 15851 };
            // Unlike the plain id lists, each entry here carries its own settings. Item1 becomes
            // ErpId, Item2 ParentErpId (null means no parent), Item3 HideZeroValues and Item4
            // CalculateType, as mapped in the Informacje i parametry row below. For example (8527,
            // 8489, true, Sum) yields an element under parent 8489 that hides zero values, while
            // (13139, null, false, Sum) is the only entry with HideZeroValues false.
            List<(int, int?, bool, CalculateType)> informacjeIParametry = new List<(int, int?, bool, CalculateType)>
                    (47)
            {
                    (12110, null, true, CalculateType.Sum),
                    (13166, null, true, CalculateType.Sum),
                    (12120, null, true, CalculateType.Sum),
                    (13167, null, true, CalculateType.Sum),
                    (12130, null, true, CalculateType.Sum),
                    (13168, null, true, CalculateType.Sum),
                    (14922, null, true, CalculateType.Sum),
                    (8527, 8489, true, CalculateType.Sum),
                    (13750, null, true, CalculateType.Sum),
                    (13436, null, true, CalculateType.Sum),
                    (15064, null, true, CalculateType.Sum),
                    (13438, null, true, CalculateType.Sum),
                    (15065, null, true, CalculateType.Sum),
                    (13968, null, true, CalculateType.Sum),
                    (15078, null, true, CalculateType.Sum),
                    (13709, null, true, CalculateType.Sum),
                    (13757, null, true, CalculateType.Sum),
                    (14597, null, true, CalculateType.Sum),
                    (13054, null, true, CalculateType.Sum),
                    (13004, null, true, CalculateType.Sum),
                    (13049, null, true, CalculateType.Sum),
                    (13050, null, true, CalculateType.Sum),
                    (15440, null, true, CalculateType.Sum),
                    (2041, null, true, CalculateType.Sum),
                    (13446, null, true, CalculateType.Sum),
                    (8528, 8489, true, CalculateType.Sum),
                    (15078, null, true, CalculateType.Sum),
                    (13709, null, true, CalculateType.Sum),
                    (13616, null, true, CalculateType.Sum),
                    (13442, null, true, CalculateType.Sum),
                    (16104, null, true, CalculateType.Sum),
                    (16102, null, true, CalculateType.Sum),
                    (13968, null, true, CalculateType.Sum),
                    (13969, null, true, CalculateType.Sum),
                    (13961, null, true, CalculateType.Sum),
                    (14599, null, true, CalculateType.Sum),
                    (13757, null, true, CalculateType.Sum),
                    (16103, null, true, CalculateType.Sum),
                    (2041, null, true, CalculateType.Sum),
                    (16092, null, true, CalculateType.Sum),
                    (13867, null, true, CalculateType.Sum),
                    (13916, null, true, CalculateType.Sum),
                    (13915, null, true, CalculateType.Sum),
                    (13139, null, false, CalculateType.Sum),
                    (13465, 8489, true, CalculateType.Sum),
                    (13112, null, true, CalculateType.Sum),
                    (8251, null, true, CalculateType.Sum)
            };

            // Ids for the Naliczenia row in the second column. The indexed Select does not merge
            // repeated ids, so an id listed more than once becomes several elements, each with its
            // own Order from its position.
            List<int> naliczenia = new List<int>(53)
            {
                5020,
                5032,
                14572,
                8003,
                14578,
                14578,
                14578,
                8029,
                8031,
                8036,
                8201,
                8203,
                13733,
                8202,
                5025,
                8026,
                8028,
                8025,
                8030,
                8034,
                8035,
                13897,
                2802,
                13874,
                13830,
                13842,
                13840,
                13839,
                13837,
                15402,
                13665,
                8208,
                8204,
                13673,
                5184,
                14696,
                1541,
                14795,
                14799,
                14800,
                13577,
                8197,
                19997,
                14570,
                14556,
                15892,
                14356,
                15891,
                1294,
                15997,
                15996,
                14086,
                13734
            };
            // Ids for the Potrącenia row, ordered by position like the other lists.
            List<int> potracenia = new List<int>(31)
            {
                13628,
                14921,
                14600,
                6130,
                15598,
                15604,
                15727,
                15728,
                15729,
                15730,
                15698,
                15699,
                15700,
                15679,
                15347,
                15344,
                15345,
                15414,
                15676,
                13629,
                13627,
                15841,
                15842,
                15852,
                15853,
                15191,
                15182,
                15594,
                1270,
                14534,
                15421
            };
            // Ids for the Do wypłaty row, Orders 0 to 6.
            List<int> doWyplaty = new List<int>(7) { 6032, 6033, 6026, 6029, 6022, 6041, 6040 };
            // Two ids for the last row of the second column, titled with the
            // employer-contributions text: 5030 gets Order 0 and 5031 gets Order 1.
            List<int> naKonto = new List<int>(2) { 5030, 5031 };
            // Second section. Column 0 holds six titled BasicTable rows and column 1 holds four,
            // and each row's elements are generated from one local list. Row Order values count up
            // from 1 within each column.
            Sections.Add(new PayrollTemplateSection()
            {
                Title = "Składniki wynagrodzenia",
                SubTitle = "Naliczone wartości pobrane z systemu ERP",
                Order = 2,
                Type = SalaryConfigurationType.Payroll,
                Columns = new List<PayrollTemplateColumn>(2)
                {
                    new PayrollTemplateColumn(0)
                    {
                        // Each row below uses the three-argument row constructor with a BasicTable
                        // kind, a title and an ascending integer, then fills Elements from one
                        // local list. Informacje i parametry is the only row that sets element
                        // properties one by one from tuples instead of through the three-argument
                        // element constructor.
                        Rows = new List<PayrollTemplateRow>(6)
                        {
                            new PayrollTemplateRow("BasicTable","Wynagrodzenie",1)
                            {
                                // The indexed overload of Select passes the zero-based position,
                                // which is cast to short for Order. ToList materializes the query
                                // at once, so Elements is a concrete list rather than a lazy query
                                // over accountId. The third constructor argument is true for every
                                // generated row in this section.
                                Elements = accountId.Select((id,index) => new PayrollTemplateElement(id,(short)index,true))
                                .ToList()
                            },
                            new PayrollTemplateRow("BasicTable","Choroby, zasiłki, urlopy",2)
                            {
                                Elements = choroby.Select((id,index)=>new PayrollTemplateElement(id,(short)index,true))
                                .ToList()
                            },
                            new PayrollTemplateRow("BasicTable","Pomniejszenia",3)
                            {
                                Elements = pomniejszenia.Select((id,index)=>new PayrollTemplateElement(id,(short)index,true))
                                .ToList()
                            },
                            new PayrollTemplateRow("BasicTable","RAZEM BRUTTO",4)
                            {
                                Elements = razem.Select((id,index)=> new PayrollTemplateElement(id,(short)index,true))
                                .ToList()
                            },
                            new PayrollTemplateRow("BasicTable","Dodatkowe świadczenia ",5)
                            {
                                Elements = additional.Select((id,index)=> new PayrollTemplateElement(id,(short)index,true))
                                .ToList()
                            },
                            new PayrollTemplateRow("BasicTable","Informacje i parametry",6)
                            {
                                Elements =  informacjeIParametry.Select((el,index) => new PayrollTemplateElement()
                                {
                                    ErpId = el.Item1,
                                    ParentErpId = el.Item2,
                                    Order = (short)index,
                                    CalculateType = el.Item4,
                                    HideZeroValues = el.Item3,
                                    Type = SalaryConfigurationRowElementType.Element,
                                }).ToList()
                            }
                        }
                    },
                    new PayrollTemplateColumn(1)
                    {
                        Rows = new List<PayrollTemplateRow>(4)
                        {
                            new PayrollTemplateRow("BasicTable","Naliczenia",1)
                            {
                                // The right column follows the same pattern: position in the list
                                // becomes Order, starting at 0 in each row, and the third
                                // constructor argument is true.
                                Elements = naliczenia.Select((id,index)=> new PayrollTemplateElement(id,(short)index,true))
                                .ToList()
                            },
                            new PayrollTemplateRow("BasicTable","Potrącenia",2)
                            {
                                Elements = potracenia.Select((id,index)=> new PayrollTemplateElement(id,(short)index,true))
                                .ToList()
                            },
                            new PayrollTemplateRow("BasicTable","Do wypłaty",3)
                            {
                                Elements = doWyplaty.Select((id,index)=>new PayrollTemplateElement(id,(short)index,true))
                                .ToList()
                            },

                            new PayrollTemplateRow("BasicTable"," Składki dodatkowo odprowadzane przez pracodawcę",4)
                            {
                                Elements = naKonto.Select((id,index)=>new PayrollTemplateElement(id,(short)index,true))
                                .ToList()
                            }
                        }
                    }
                }
            });
        }
        /// <summary>
        /// Fills the LorvomexR2P layout. It mirrors SeedData's structure and section titles but
        /// uses its own id lists. It also puts elements with non-Element types in the header
        /// section and splits the naliczenia list across several rows of the second column.
        /// </summary>
        private void SeedR2Data()
        {
            // Assigns a new list, so this layout never shares sections with the Default one even
            // though both start the same way.
            Sections = new List<PayrollTemplateSection>(2);
            Sections.Add(new PayrollTemplateSection()
            {
                Title = "Pasek płacowy za %month% %year%",
                SubTitle = "Grupowanie: %grouping% %period%",
                Order = 1,
                Type = SalaryConfigurationType.Payroll,
                Columns = new List<PayrollTemplateColumn>(2)
                {
                    new PayrollTemplateColumn(1)
                    {
                        // The employee column holds a titled header row, then an ElementList row
                        // with a single display-name element, then an ElementList row with two ERP
                        // elements.
                        Rows = new List<PayrollTemplateRow>(1)
                        {
                            new PayrollTemplateRow("BasicTable", "Dane pracownika", 0),
                            new PayrollTemplateRow("ElementList",1)
                            {
                                Elements = new List<PayrollTemplateElement>(1)
                                {
                                    new PayrollTemplateElement()
                                    {
                                        // This element pairs a negative ErpId with Type
                                        // DisplayName, HideZeroValues false and CalculateType
                                        // Never. The ERP elements below use Type Element, and the
                                        // Default layout has no element of this kind.
                                        ErpId = -20,
                                        ParentErpId = null,
                                        HideZeroValues = false,
                                        Type = SalaryConfigurationRowElementType.DisplayName,
                                        Order = 1,
                                        CalculateType = CalculateType.Never,
                                        Flex = null
                                    }
                                }
                            },
                            new PayrollTemplateRow("ElementList",2)
                            {
                                Elements = new List<PayrollTemplateElement>()
                                {
                                    new PayrollTemplateElement()
                                    {
                                        // Both ERP elements here use CalculateType.Never and have
                                        // no parent. In the Default layout, 8337 instead sits
                                        // under parent 8489 with CalculateType.Sum.
                                        ErpId = 8322,
                                        ParentErpId = null,
                                        HideZeroValues = true,
                                        Type = SalaryConfigurationRowElementType.Element,
                                        Order = 2,
                                        CalculateType = CalculateType.Never,
                                        Flex = null
                                    },
                                    new PayrollTemplateElement()
                                    {
                                        ErpId = 8337,
                                        ParentErpId = null,
                                        HideZeroValues = true,
                                        Type =  SalaryConfigurationRowElementType.Element,
                                        Order = 3,
                                        CalculateType = CalculateType.Never,
                                        Flex = null
                                    }
                                }
                            }
                        }
                    },
                    new PayrollTemplateColumn(2,40)
                    {
                        Rows = new List<PayrollTemplateRow>(3)
                        {
                            new PayrollTemplateRow("BasicTable", "Dane pracodawcy", 1 ),
                            new PayrollTemplateRow("ElementList", 2)
                            {
                                Elements = new List<PayrollTemplateElement>()
                                {
                                    new PayrollTemplateElement()
                                    {
                                        // In this layout the employer block is built from
                                        // non-Element types for company name, company address and,
                                        // in the next row, organization place. Each has a negative
                                        // ErpId, HideZeroValues false and CalculateType Never,
                                        // where the Default layout has ERP elements.
                                        ErpId = -100,
                                        ParentErpId = null,
                                        HideZeroValues = false,
                                        Type =  SalaryConfigurationRowElementType.CompanyName,
                                        Order = 1,
                                        CalculateType = CalculateType.Never,
                                        Flex = null
                                    },
                                    new PayrollTemplateElement()
                                    {
                                        ErpId = -101,
                                        ParentErpId = null,
                                        HideZeroValues = false,
                                        Type =  SalaryConfigurationRowElementType.CompanyAddress,
                                        Order = 2,
                                        CalculateType = CalculateType.Never,
                                        Flex = null
                                    }
                                }
                            },
                            new PayrollTemplateRow("ElementList",3)
                            {
                                Elements = new List<PayrollTemplateElement>()
                                {
                                    new PayrollTemplateElement()
                                    {
                                        // Order 3 here continues from the 1 and 2 of the previous
                                        // row rather than starting again at 1 as the header rows
                                        // of SeedData do.
                                        ErpId = -102,
                                        ParentErpId = null,
                                        HideZeroValues = false,
                                        Type = SalaryConfigurationRowElementType.OrganizationPlace,
                                        Order = 3,
                                        CalculateType = CalculateType.Never,
                                        Flex = null
                                    }
                                }
                            }
                        }
                    }
                }
            });
            // Ids for the Wynagrodzenie row in this layout. As in SeedData, list position becomes
            // Order, starting at 0.
            List<int> accountId = new List<int>(19)
            {
                100007,
                100008,
                100031,
                100034,
                100040,
                150197,
                100013,
                100011,
                100035,
                100023,
                100015,
                100016,
                100017,
                150023,
                150200,
                150028,
                150027,
                150163,
                150137
            };

            // Ids for the row titled Choroby, zasiłki, urlopy, ordered by position.
            List<int> choroby = new List<int>(29)
            {
                150097,
                150100,
                150099,
                150095,
                150098,
                150202,
                150120,
                150119,
                150022,
                150060,
                150061,
                150066,
                150065,
                150064,
                150101,
                150067,
                150049,
                150214,
                150047,
                150050,
                150014,
                150231,
                150260,
                150222,
                150015,
                150272,
                150012,
                150013,
                150016

            };
            // Three ids for Pomniejszenia, Orders 0 to 2.
            List<int> pomniejszenia = new List<int>(3)
            {
                150264,
                150263,
                150139
            };
            // RAZEM BRUTTO ids: 150068, 150070 and 100041 get Orders 0, 1 and 2.
            List<int> razem = new List<int>(3)
            {
                150068,
                150070,
                100041
            };
            // Ids for the Dodatkowe świadczenia row. The six entries get Orders 0 to 5, and the
            // capacity of 7 does not add an empty slot.
            List<int> additional = new List<int>(7)
            {
                150151,
                150150,
                150062,
                150063,
                150236,
                150030
            };
            // Same tuple layout as in SeedData: ErpId, ParentErpId, HideZeroValues, CalculateType.
            // Every entry here has no parent, hides zero values and sums, so the resulting
            // elements differ only in ErpId and Order.
            List<(int, int?, bool, CalculateType)> informacjeIParametry = new List<(int, int?, bool, CalculateType)>
                    (29)
            {
                    (150003, null, true, CalculateType.Sum),
                    (150155, null, true, CalculateType.Sum),
                    (150157, null, true, CalculateType.Sum),
                    (150156, null, true, CalculateType.Sum),
                    (150154, null, true, CalculateType.Sum),
                    (150153, null, true, CalculateType.Sum),
                    (100021, null, true, CalculateType.Sum),
                    (100022, null, true, CalculateType.Sum),
                    (150169, null, true, CalculateType.Sum),
                    (150017, null, true, CalculateType.Sum),
                    (150007, null, true, CalculateType.Sum),
                    (150229, null, true, CalculateType.Sum),
                    (150258, null, true, CalculateType.Sum),
                    (150220, null, true, CalculateType.Sum),
                    (150008, null, true, CalculateType.Sum),
                    (150271, null, true, CalculateType.Sum),
                    (150005, null, true, CalculateType.Sum),
                    (150006, null, true, CalculateType.Sum),
                    (150225, null, true, CalculateType.Sum),
                    (150132, null, true, CalculateType.Sum),
                    (150004, null, true, CalculateType.Sum),
                    (150254, null, true, CalculateType.Sum),
                    (150267, null, true, CalculateType.Sum),
                    (150109, null, true, CalculateType.Sum),
                    (150238, null, true, CalculateType.Sum),
                    (150138, null, true, CalculateType.Sum),
                    (150096, null, true, CalculateType.Sum),
                    (150093, null, true, CalculateType.Sum),
                    (150117, null, true, CalculateType.Sum)
            };

            // Position in this list decides which row each id lands in, not just its Order. The
            // second column takes positions 0-2, 3-5, 6-8 and 9-11 into four ElementList rows of
            // three, and everything from position 12 on into one BasicTable row, which with 18
            // entries gets six ids. Moving, inserting or removing an entry shifts ids across rows;
            // for example the -20 at position 9 becomes the first element of the fourth
            // ElementList row.
            List<int> naliczenia = new List<int>(18)
            {
                150032,
                150071,
                150036,
                150032,
                150072,
                150037,
                150033,
                150073,
                150038,
                -20,
                150074,
                150039,
                150075,
                150077,
                150079,
                150081,
                150084,
                150091
            };
            // Ids for the Potrącenia od netto row, ordered by position.
            List<int> potracenia = new List<int>(23)
            {
                100029,
                150205,
                150123,
                150124,
                150125,
                150126,
                150127,
                150164,
                150165,
                150166,
                150167,
                150168,
                150244,
                150245,
                150246,
                150247,
                150248,
                150261,
                150148,
                150069,
                100028,
                100030,
                150201
            };
            // Ids for the Do wypłaty row, Orders 0 to 8.
            List<int> doWyplaty = new List<int>(9)
            {
                150092,
                100027,
                150107,
                150239,
                150105,
                150106,
                150103,
                150104,
                150122
            };
            // Pairs for the na konto row: Item1 becomes the element's ErpId and Item2 its
            // ParentErpId, so both elements share parent 60387 and get Orders 0 and 1.
            var odlg = new List<(int, int)>
            {
                (8335, 60387),
                (8336, 60387)
            };
            // Ids for the last row, titled with the employer-contributions text, Orders 0 to 2.
            var skladki = new List<int>
            {
                150112,
                150115,
                150193
            };

            // Second section for this layout. Column 0 repeats SeedData's six rows in title and
            // build pattern. Column 1 is laid out around an untitled split of the naliczenia list,
            // followed by deduction, payout, account and contribution rows.
            Sections.Add(new PayrollTemplateSection()
            {
                Title = "Składniki wynagrodzenia",
                SubTitle = "Naliczone wartości pobrane z systemu ERP",
                Order = 2,
                Type = SalaryConfigurationType.Payroll,
                Columns = new List<PayrollTemplateColumn>(2)
                {
                    new PayrollTemplateColumn(0)
                    {
                        // Rows here are built exactly as in SeedData's first column, only over
                        // this method's own lists, and the 6 is an initial capacity.
                        Rows = new List<PayrollTemplateRow>(6)
                        {
                            new PayrollTemplateRow("BasicTable","Wynagrodzenie",1)
                            {
                                // Position becomes Order as in SeedData, and the third
                                // element-constructor argument is true for every row of this
                                // column.
                                Elements = accountId.Select((id,index) => new PayrollTemplateElement(id,(short)index,true))
                                .ToList()
                            },
                            new PayrollTemplateRow("BasicTable","Choroby, zasiłki, urlopy",2)
                            {
                                Elements = choroby.Select((id,index)=>new PayrollTemplateElement(id,(short)index,true))
                                .ToList()
                            },
                            new PayrollTemplateRow("BasicTable","Pomniejszenia",3)
                            {
                                Elements = pomniejszenia.Select((id,index)=>new PayrollTemplateElement(id,(short)index,true))
                                .ToList()
                            },
                            new PayrollTemplateRow("BasicTable","RAZEM BRUTTO",4)
                            {
                                Elements = razem.Select((id,index)=> new PayrollTemplateElement(id,(short)index,true))
                                .ToList()
                            },
                            new PayrollTemplateRow("BasicTable","Dodatkowe świadczenia ",5)
                            {
                                Elements = additional.Select((id,index)=> new PayrollTemplateElement(id,(short)index,true))
                                .ToList()
                            },
                            new PayrollTemplateRow("BasicTable","Informacje i parametry",6)
                            {
                                Elements =  informacjeIParametry.Select((el,index) => new PayrollTemplateElement()
                                {
                                    ErpId = el.Item1,
                                    ParentErpId = el.Item2,
                                    Order = (short)index,
                                    CalculateType = el.Item4,
                                    HideZeroValues = el.Item3,
                                    Type = SalaryConfigurationRowElementType.Element,
                                }).ToList()
                            }
                        }
                    },
                    new PayrollTemplateColumn(1)
                    {
                        Rows = new List<PayrollTemplateRow>(4)
                        {
                            new PayrollTemplateRow("BasicTable","Rozliczenie dochodów i składek ZUS",0)
                            {
                                // This titled header row gets an explicitly empty element list.
                                // The five rows after it have a null title and hold slices of
                                // naliczenia made with Skip and Take. Because the indexed Select
                                // counts within each slice, Order restarts at 0 in every row:
                                // position 4 of naliczenia becomes Order 1 of the second
                                // ElementList row. Those slice rows pass false as the third
                                // element-constructor argument, while the rows from Potrącenia od
                                // netto on pass true. For the na konto row, the object initializer
                                // sets ParentErpId after the constructor runs, so the pair's
                                // second value is what the element keeps.
                                Elements = new List<PayrollTemplateElement>()
                                {
                                }
                            },
                             new PayrollTemplateRow("ElementList",null,1)
                            {
                                Elements = naliczenia.Take(3).Select((id,index)=> new PayrollTemplateElement(id,(short)index,false)).ToList()
                            },
                            new PayrollTemplateRow("ElementList",null,2)
                            {
                                Elements = naliczenia.Skip(3).Take(3).Select((id,index)=> new PayrollTemplateElement(id,(short)index,false)).ToList()
                            },
                            new PayrollTemplateRow("ElementList",null,3)
                            {
                                Elements = naliczenia.Skip(6).Take(3).Select((id,index)=> new PayrollTemplateElement(id,(short)index,false)).ToList()
                            },
                           new PayrollTemplateRow("ElementList",null,4)
                            {
                                Elements = naliczenia.Skip(9).Take(3).Select((id,index)=> new PayrollTemplateElement(id,(short)index,false)).ToList()
                            },
                            new PayrollTemplateRow("BasicTable",null,5)
                            { 
                                Elements = naliczenia.Skip(12).Select((id,index) => new PayrollTemplateElement(id,(short)index,false)).ToList()
                            },
                            new PayrollTemplateRow("BasicTable","Potrącenia od netto",7)
                            {
                                Elements = potracenia.Select((id,index)=> new PayrollTemplateElement(id,(short)index,true))
                                .ToList()
                            },
                            new PayrollTemplateRow("BasicTable","Do wypłaty",8)
                            {
                                Elements = doWyplaty.Select((id,index)=>new PayrollTemplateElement(id,(short)index,true))
                                .ToList()
                            },
                            new PayrollTemplateRow("ElementList","na konto",9)
                            {
                                Elements = odlg.Select((pair,index)=> new PayrollTemplateElement(pair.Item1,(short)index,true){ 
                                    ParentErpId = pair.Item2 })
                                .ToList()
                            },

                            new PayrollTemplateRow("BasicTable","Składki dodatkowo odprowadzane przez pracodawcę",10)
                            {
                                Elements = skladki.Select((id,index)=> new PayrollTemplateElement(id,(short)index,true)).ToList()
                            }
                        }
                    }
                }
            });
        }
    }
}
