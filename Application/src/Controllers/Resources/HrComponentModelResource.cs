/*
 * Defines the HR component resource sent to clients and a Mapperly source-generated mapper that
 * builds it from HrComponentModel. Most properties are copied by matching names, and the
 * attributes on ToResource send the rest through small private converters. The model's
 * HrComponentContact drives Selected and SortIndex and is also the nested source path for GroupId.
 * When the resource is serialized with Newtonsoft.Json, properties whose value is null are left
 * out.
 */
using System.Diagnostics.CodeAnalysis;
using Domain;
using Domain.ApplicationModel;
using Domain.Helpers;
using Domain.Hr;
using Newtonsoft.Json;
using Riok.Mapperly.Abstractions;

namespace Application.Controllers.Resources
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class HrComponentModelResource
    {
        public int Id { get; set; }

        /// <summary>
        /// Identyfikator powiązanego użytkownika (0 jeśli składnik jest w danych bazowych)
        /// </summary>
        public int? HrComponentContactUserApplicationId { get; set; }

        public int? ParentId { get; set; }
        public string ParentName { get; set; }
        public int ElementId { get; set; }

        public string PrintDescription { get; set; }

        public bool SkipRoles { get; set; }

        //Jak zmienia dostępne opcji to update MxPsElementComponentMapper
        public bool Currency { get; set; }
        public bool PresentHoursAndMinutes { get; set; }
        public bool AllowQuickDictElementAdd { get; set; }

        public string DecimalPipe { get; set; }
        public bool TranslateValues { get; set; }
        public bool VisibleInContactList { get; set; }
        public bool VisibleInUserDetails { get; set; }
        public bool ShowDatesInHrData { get; set; }
        public bool DecimalSeparatorSpace { get; set; }
        public bool IsEditable { get; set; }
        public string StartDateName { get; set; }
        public string EndDateName { get; set; }
        public int RatingRange { get; set; }
        /// <summary>
        /// Starts as an empty list, so it is non-null on a new instance; the mapper fills it from
        /// the model's RatingDescriptions.
        /// </summary>
        public IList<string> RatingDescription { get; set; } = new List<string>();

        [StringValidator]
        public string Name { get; set; }

        public string Mode { get; set; }
        public bool Procent { get; set; }
        public MxKdTypElementu MxKdType { get; set; }

        [StringValidator]
        public string Description { get; set; }

        public int DictionaryId { get; set; }
        public bool Selected { get; set; }
        public int SortIndex { get; set; }

        public int? GroupId { get; set; }

        /// <summary>
        /// Grupa z módul Zewnętrznego Kadrowego
        /// </summary>
        public string FromLanguage { get; set; }

        /// <summary>
        /// Dodajemy oznaczenie mulitvalue oraz nowe I dotychczasowe właściwości w ramach życa SZUE
        /// </summary>
        public bool Multivalue { get; set; }

        public bool SumMultivalueAmounts { get; set; }

        //Typ słownik wartości składnika
        public int? HrComponentDictionaryId { get; set; }

        public ComponentValueType ValueType { get; set; }
        public HrComponentType Type { get; set; }


        /// <summary>
        /// Nested resources of the same type, forming a tree of components; empty by default.
        /// </summary>
        public ICollection<HrComponentModelResource> Attributes { get; set; } = new List<HrComponentModelResource>();
        /// <summary>
        /// Holds role resources (id, parent id, source) built by MapRoles from the model's Roles,
        /// not bare ids.
        /// </summary>
        public ICollection<HrComponentModelRoleResource> RoleIds { get; set; } = new List<HrComponentModelRoleResource>();

        /// <summary>
        /// Set by MapIsVirtual: true only when the source model is an HrComponentVirtualModel.
        /// </summary>
        public bool IsVirtual { get; set; }
        public bool DisallowAddNewValues { get; set; }
    }

    [Mapper]
    public static partial class HrComponentModelResourceMapper
    {
        /// <summary>
        /// Rating descriptions are flattened to strings, contact presence becomes Selected and
        /// SortIndex, the contact's group id is read through a nested path, and roles are converted
        /// per entry. IsVirtual is computed from the whole source object rather than from one
        /// property. NotNullIfNotNull tells the compiler the result is null only when source is
        /// null.
        /// </summary>
        [MapProperty(nameof(HrComponentModel.RatingDescriptions), nameof(HrComponentModelResource.RatingDescription), Use = nameof(MapRatingDescription))]
        [MapProperty(nameof(HrComponentModel.HrComponentContact), nameof(HrComponentModelResource.Selected), Use = nameof(MapSelected))]
        [MapProperty(nameof(HrComponentModel.HrComponentContact), nameof(HrComponentModelResource.SortIndex), Use = nameof(MapSortIndex))]
        [MapProperty(new[] { nameof(HrComponentModel.HrComponentContact), nameof(HrComponentContact.HrComponentContactGroupId) }, nameof(HrComponentModelResource.GroupId))]
        [MapProperty(nameof(HrComponentModel.Roles), nameof(HrComponentModelResource.RoleIds), Use = nameof(MapRoles))]
        [MapPropertyFromSource(nameof(HrComponentModelResource.IsVirtual), Use = nameof(MapIsVirtual))]
        [return: NotNullIfNotNull(nameof(source))]
        public static partial HrComponentModelResource ToResource(this HrComponentModel source);
        
        /// <summary>
        /// Projects each role link into a new HrComponentModelRoleResource; ParentId goes through
        /// GetNullIfZero, so the resource carries a nullable parent.
        /// </summary>
        private static ICollection<HrComponentModelRoleResource> MapRoles(ICollection<ApplicationRoleHrComponentModel> source) =>
            source.Select(x => new HrComponentModelRoleResource
            {
                Id = x.ApplicationRoleId,
                ParentId = x.ParentId.GetNullIfZero(),
                Source = x.Source
            }).ToList();

        /// <summary>
        /// Keeps only the Description text of each rating description, in collection order.
        /// </summary>
        private static IList<string> MapRatingDescription(ICollection<HrComponentRatingDescription> source) =>
            source.Select(x => x.Description).ToList();

        /// <summary>
        /// Example: a contact with Order 3 gives 3, while no contact gives -1. The -1 always pairs
        /// with Selected being false.
        /// </summary>
        private static int MapSortIndex(HrComponentContact? source) => source is not null ? source.Order : -1;
        private static bool MapSelected(HrComponentContact? source) => source is not null;
        private static bool MapIsVirtual(HrComponentModel source) => source is HrComponentVirtualModel;
    }
}
