/*
 * Builds per-company views of users for an administration contact list. Each Map overload turns an
 * ApplicationUser into an AdministrationUserContactResource, and MapContactElements yields
 * ContactElementsViewModel rows that carry only the formatted HR contact values. The user's
 * membership in the company given by companyId supplies the user name, email and disabled state;
 * without one, a minimal disabled record or an empty list is returned. HR values are read through
 * the cached HR component definitions, filtered by company, the viewer's roles, hierarchy and
 * visibility flags, and merged per component and parent into strings joined by " \n ".
 * FormatValues then turns those joined strings into sums, hour formats, formatted numbers and unit
 * suffixes.
 */
using Application.CaApplication.Mappings;
using Application.Controllers.ViewModels;
using Application.Core.Container;
using Application.Core.Helpers;
using Application.Core.Solid.Cache;
using Application.Core.Solid.HrComponent;
using Application.DomainExtensions;
using Application.Extensions;
using AutoMapper;
using Domain;
using Domain.Abstractions;
using Domain.ApplicationModel;
using Domain.Common;
using Domain.Helpers;
using Domain.Hr;
using Domain.ToRemove;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Serialization;

namespace Application.Controllers.Resources
{
    /// <summary>
    /// Newtonsoft omits null members of this resource because of this attribute, so the mappers set
    /// optional parts to null when they should vanish from the JSON rather than appear empty.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class AdministrationUserContactResource : AdministrationUserResource
    {
        /// <summary>
        /// Nullable so that a false value can be turned into null by the mappers and left out of
        /// the serialized output.
        /// </summary>
        public bool? HasPhoto { get; set; }
        /// <summary>
        /// Filled from the company membership only by the Map overload without a contact module,
        /// and in its fallback from the user itself.
        /// </summary>
        public string PhoneNumber { get; set; }
        public string FacebookId { get; set; }
        /// <summary>
        /// Overwritten by every cached HR component the loop visits, so it holds the date label of
        /// the last component processed.
        /// </summary>
        public string StartDateName { get; set; }
        public string EndDateName { get; set; }

        /// <summary>
        /// Set explicitly only in the no-membership fallback of the contact-less Map, from whether
        /// LastInvitationSent has a value.
        /// </summary>
        public bool InvitationSend { get; set; }
        public DateTime? FirstLogin { get; set; }
        public DateTime? LastLogin { get; set; }

        /// <summary>
        /// Role ids limited to the requested company; set to null when roles are not loaded or
        /// mapping fails.
        /// </summary>
        public IEnumerable<Key<int>> Roles { get; set; }
        /// <summary>
        /// Internal, so the default Newtonsoft and System.Text.Json settings do not serialize it;
        /// it is the staging list that Map narrows into Roles before clearing it.
        /// </summary>
        internal ICollection<ApplicationRoleResource> RolesTemp { get; set; }
        public IEnumerable<AdditionalUserPermissionResource> AdditionalPermissions { get; set; }

        /// <summary>
        /// The System.Text.Json counterpart of the class-level null handling: once the mappers null
        /// this list, that serializer drops it too.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public ICollection<ComponentValue<string>> ContactElements{ get; set; }

        /// <summary>
        /// Starts every collection empty so the mappers can filter and append without null checks;
        /// the object initializers in the fallbacks also keep these empty lists.
        /// </summary>
        public AdministrationUserContactResource()
        {
            Roles = new List<Key<int>>();
            RolesTemp = new List<ApplicationRoleResource>();
            AdditionalPermissions = new List<AdditionalUserPermissionResource>();
            ContactElements = new List<ComponentValue<string>>();
        }

        /// <summary>
        /// Lazy iterator: nothing is mapped until the result is enumerated, and each enumeration
        /// maps every user again. loadContactElements picks between the overload that reads HR
        /// values and the one that leaves ContactElements null.
        /// </summary>
        public static IEnumerable<AdministrationUserContactResource> Map(string ownerId, ICollection<ApplicationRoleShort> ownerRoles, IEnumerable<ApplicationUser> users, IMapper mapper, InfoStructureAndContacModule contactModule, string companyId, ICollection<string> hierarchiesIds, bool? loadRoles, bool? loadAllValues, ICache userCache, ICacheManager cacheManager, bool loadContactElements = true)
        {
            foreach (ApplicationUser user in users)
                yield return loadContactElements
                    ? Map(ownerId, ownerRoles, user, mapper, contactModule, companyId, hierarchiesIds, loadRoles, loadAllValues, userCache, cacheManager)
                    : Map(ownerId, ownerRoles, user, mapper, companyId, hierarchiesIds, loadRoles, loadAllValues, userCache, cacheManager);
        }

        /// <summary>
        /// Maps one user for one company, including HR contact values. A null loadRoles or
        /// loadAllValues is resolved from the user's own permissions through userCache. An
        /// exception inside the try block clears the role data but keeps any contact elements added
        /// before it.
        /// </summary>
        public static AdministrationUserContactResource Map(string ownerId, ICollection<ApplicationRoleShort> ownerRoles, ApplicationUser userToMap, IMapper mapper, InfoStructureAndContacModule contactModule, string companyId,
            ICollection<string> hierarchiesIds, bool? loadRoles, bool? loadAllValues, ICache userCache, ICacheManager cacheManager)
        {
            // All values are read as of this single moment, so every component of this user is
            // judged against the same time.
            var now = DateTime.Now;

            // new Guid throws on a null or badly formatted companyId before any mapping is done.
            var companyGuidId = new Guid(companyId);

            var selectedUserCompany = userToMap.ApplicationUserCompany.FirstOrDefault(c => c.CompanyId == companyGuidId);

            // A user with no membership in this company gets a minimal disabled record whose
            // UserName is the user Id.
            if (selectedUserCompany == null)
            {
                return new AdministrationUserContactResource
                {
                    Id = userToMap.Id,
                    UserName = userToMap.Id,
                    Email = userToMap.Email,
                    Disabled = true,
                    FirstName = userToMap.FirstName,
                    LastName = userToMap.LastName,
                };
            }

            // The base resource comes from the user; the company-specific fields below then
            // overwrite what the mapper produced.
            var resource = AdministrationUserResourceMapper.ToAdministrationUserContactResource(userToMap);

            resource.HasForeignIds = userToMap.ForeignIds.Any(c => c.CompanyId == companyGuidId);

            resource.UserName = selectedUserCompany.UserName;
            resource.Email = selectedUserCompany.Email;
            resource.Disabled = selectedUserCompany.Disabled;

            try
            {
                loadRoles ??= userToMap.CanLoadAllRoles(companyId, userCache);
                loadAllValues ??= userToMap.CanStructureAndContactAdminView(companyId, userCache);

                // When the viewer maps someone else and may not see all values, roles whose
                // Shortcut is "pracownik" do not count toward component visibility. Example:
                // viewer roles {1 "pracownik", 7}, other user, loadAllValues false gives [7];
                // mapping oneself gives [1, 7].
                var ownerRolesIds = ownerId != userToMap.Id && (!loadAllValues.Value) ? ownerRoles.Where(c => c.Shortcut != "pracownik").Select(c => c.Id).ToList() : ownerRoles.Select(c => c.Id).ToList();

                // The set holds each component id once, even when the user has several value rows
                // for it.
                var includedHrComponentIds = userToMap.HrComponentContactUsers.Select(x => x.HrComponentModelId).ToHashSet();

                // ToDictionary throws on duplicate cached ids; inside the try block that drops
                // into the catch.
                var cachedHrComponentsDictionary = cacheManager.HrComponentCache.GetCache().Where(c => includedHrComponentIds.Contains(c.Id)).ToDictionary(x => x.Id);

                // Components of this user that are missing from the cache are skipped without
                // error.
                foreach (var componentValue in userToMap.HrComponentContactUsers)
                {
                    if (cachedHrComponentsDictionary.TryGetValue(componentValue.HrComponentModelId, out var hrComponentFromCache))
                    {
                        var showDatesInHrData = hrComponentFromCache.ShowDatesInHrData;

                        resource.StartDateName = hrComponentFromCache.StartDateName;
                        resource.EndDateName = hrComponentFromCache.EndDateName;
                        var sumMultiValueAmounts = hrComponentFromCache.SumMultivalueAmounts;

                        // Components of another company are dropped, but only after their date
                        // labels were copied onto the resource.
                        if (hrComponentFromCache.CompanyId != companyGuidId)
                            continue;

                        // A component passes if it is personal data, the viewer sees all values,
                        // it skips role checks, or one of the viewer's role ids appears in its
                        // UserRoles list.
                        if (!(hrComponentFromCache.Type == HrComponentType.PersonalData || loadAllValues.Value || hrComponentFromCache.SkipRoles || ownerRolesIds.Any(c => hrComponentFromCache.GetRoles(ApplicationRoleHrComponentModelSource.UserRoles).Any(r => r.ApplicationRoleId == c))))
                            continue;

                        // Only components shown in user details or in the contact list are read.
                        if (!(hrComponentFromCache.VisibleInUserDetails || hrComponentFromCache.VisibleInContactList))
                            continue;

                        // Values

                        var values = componentValue.Values.GetActualValues(now); // Values

                        // Null entries from GetActualValues are skipped.
                        foreach (var val in values)
                        {
                            if (val is null) continue;

                            // A multi-value entry needs a ParentId that matches an attribute of
                            // some component in the contact module, and then either full access,
                            // SkipRoles, or a role permission on that attribute.
                            if (hrComponentFromCache.Type == HrComponentType.MutltiValue)
                            {
                                var canLoadAttribute = val.ParentId.HasValue && contactModule.HrComponents.Any(c => c.Attributes.Any(att => att.ParentId == val.ParentId));

                                if (!canLoadAttribute) continue;

                                var hasPermissionsToTheAttribute = loadAllValues.Value || hrComponentFromCache.SkipRoles || ApplicationUserHelpers.HasPermissionsToTheAttributeValue(ownerRoles, hrComponentFromCache, val.ParentId.Value);

                                if (!hasPermissionsToTheAttribute) continue;
                            }

                            // A single-value entry is kept only if the contact module lists a
                            // component with the same Id; an empty module list makes All return
                            // true, so the entry is skipped.
                            if (hrComponentFromCache.Type == HrComponentType.SingleValue)
                            {
                                var companyHasComponent = contactModule.HrComponents.All(c => c.Id != hrComponentFromCache.Id);

                                if (companyHasComponent) continue;
                            }

                            // Unless the component skips roles, values appear only for users in
                            // the viewer's hierarchy, for the viewer themself, or when all values
                            // may be loaded. This test does not depend on the value, so it drops
                            // every value of the component alike.
                            if (!hrComponentFromCache.SkipRoles && !hierarchiesIds.Contains(userToMap.Id) && userToMap.Id != ownerId && (!loadAllValues.Value)) continue;

                            var key = hrComponentFromCache.Id.ToString();
                            // Values that share a component and a ParentId merge into one element.
                            var element = resource.ContactElements.FirstOrDefault(c => c.Key == key && c.ParentId == val.ParentId);
                            var value = val.GetValue(hrComponentFromCache.ValueType);
                            
                            // Dates travel as Unix timestamp strings, or null when the value has
                            // no such date.
                            var startDate = val.StartDate.HasValue ? val.StartDate.Value.ToUnixTimestamp().ToString() : null;
                            var endDate = val.EndDate.HasValue ? val.EndDate.Value.ToUnixTimestamp().ToString() : null;

                            // The first value creates the element; its Id, R2MedicalExamId and
                            // value are the ones kept.
                            if (element == null)
                            {
                                var groupedData = new List<GroupedData> { new(startDate, endDate, val.Guid, val.ValueIndex) };

                                resource.ContactElements.Add(new ComponentValue<string>
                                {
                                    Key = key,
                                    Id = val.Id,
                                    R2MedicalExamId = val.R2MedicalExamId,
                                    Value = value,
                                    ParentId = val.ParentId,
                                    GroupedData = groupedData,
                                    ShowDatesInHrData = showDatesInHrData,
                                    PresentHoursAndMinutes = hrComponentFromCache.PresentHoursAndMinutes,
                                    DecimalPipeFormat = hrComponentFromCache.DecimalPipe,
                                    DecimalSeparatorSpace = hrComponentFromCache.DecimalSeparatorSpace,
                                    Currency = hrComponentFromCache.Currency,
                                    Procent = hrComponentFromCache.Procent,
                                    ValueType = hrComponentFromCache.ValueType,
                                    SumMultiValueAmounts = hrComponentFromCache.SumMultivalueAmounts,
                                });
                            }
                            else
                            {
                                // Later values append a GroupedData entry and join the text with "
                                // \n ". Example: "111" then "222" give Value "111 \n 222" with two
                                // GroupedData items. FormatValue splits on this same separator.
                                element.GroupedData.Add(new GroupedData(startDate, endDate, val.Guid, val.ValueIndex));
                                element.Value += " \n " + value;
                            }
                        }
                    }
                }

                // Where is bound to the RolesTemp list held at this moment, so nulling RolesTemp
                // afterwards does not empty Roles; the projection runs only when Roles is
                // enumerated.
                if (loadRoles.Value)
                {
                    resource.Roles = resource.RolesTemp.Where(role => role.CompanyId == companyId).Select(c => new Key<int>
                    {
                        Id = c.Id
                    });

                    resource.AdditionalPermissions = resource.AdditionalPermissions.Where(c => c.CompanyId == companyId);
                }
                else
                {
                    resource.Roles = null;
                    resource.AdditionalPermissions = null;
                }

                // The staging list is always cleared once Roles has been derived from it.
                resource.RolesTemp = null;

                // An empty list becomes null so that both serializers omit it.
                if (resource.ContactElements.Count == 0)
                    resource.ContactElements = null;

                if (resource.HasPhoto == false)
                    resource.HasPhoto = null;

            }
            catch
            {
                // On failure only the role data is cleared; the base fields and any partial
                // ContactElements stay as they are.
                resource.Roles = null;
                resource.AdditionalPermissions = null;
                resource.RolesTemp = null;
            }

            return resource;
        }

        /// <summary>
        /// Lazy iterator over the contact-less overload; each enumeration maps every user again.
        /// </summary>
        public static IEnumerable<AdministrationUserContactResource> Map(string ownerId, ICollection<ApplicationRoleShort> ownerRoles, IEnumerable<ApplicationUser> users, IMapper mapper, string companyId,
            ICollection<string> hierarchiesIds, bool? loadRoles, bool? loadAllValues, ICache userCache, ICacheManager cacheManager)
        {
            foreach (ApplicationUser user in users)
                yield return Map(ownerId, ownerRoles, user, mapper, companyId, hierarchiesIds, loadRoles, loadAllValues, userCache, cacheManager);
        }

        /// <summary>
        /// Same as the contact-aware Map but reads no HR values: ContactElements ends as null,
        /// loadAllValues is never resolved, and the phone number comes from the company membership.
        /// </summary>
        public static AdministrationUserContactResource Map(string ownerId, ICollection<ApplicationRoleShort> ownerRoles, ApplicationUser userToMap, IMapper mapper, string companyId, ICollection<string> hierarchiesIds, bool? loadRoles, bool? loadAllValues, ICache userCache, ICacheManager cacheManager)
        {
            var companyGuidId = new Guid(companyId);
            var selectedUserCompany = userToMap.ApplicationUserCompany.FirstOrDefault(c => c.CompanyId == companyGuidId);

            if (selectedUserCompany == null)
            {
                // This fallback also copies the user's phone number and reports whether an
                // invitation was ever sent.
                return new AdministrationUserContactResource
                {
                    Id = userToMap.Id,
                    UserName = userToMap.Id,
                    Email = userToMap.Email,
                    Disabled = true,
                    FirstName = userToMap.FirstName,
                    LastName = userToMap.LastName,
                    PhoneNumber = userToMap.PhoneNumber,
                    InvitationSend = userToMap.LastInvitationSent.HasValue
                };
            }

            var resource = AdministrationUserResourceMapper.ToAdministrationUserContactResource(userToMap);

            resource.HasForeignIds = userToMap.ForeignIds.Any(c => c.CompanyId == companyGuidId);

            resource.UserName = selectedUserCompany.UserName;
            resource.Email = selectedUserCompany.Email;
            resource.Disabled = selectedUserCompany.Disabled;
            resource.PhoneNumber = selectedUserCompany.PhoneNumber;

            try
            {
                loadRoles ??= userToMap.CanLoadAllRoles(companyId, userCache);

                // Roles and additional permissions are narrowed to companyId, or both become null
                // when roles may not be loaded.
                if (loadRoles.Value)
                {
                    resource.Roles = resource.RolesTemp.Where(role => role.CompanyId == companyId).Select(c => new Key<int>
                    {
                        Id = c.Id
                    });

                    resource.AdditionalPermissions = resource.AdditionalPermissions.Where(c => c.CompanyId == companyId);
                }
                else
                {
                    resource.Roles = null;
                    resource.AdditionalPermissions = null;
                }

                resource.RolesTemp = null;
                // Always null here, so the contact list is missing from this overload's output.
                resource.ContactElements = null;

                if (resource.HasPhoto == false)
                    resource.HasPhoto = null;

            }
            catch
            {
                resource.Roles = null;
                resource.AdditionalPermissions = null;
                resource.RolesTemp = null;
            }

            return resource;
        }


        /// <summary>
        /// Lazy iterator yielding one row per user. The structure group is the first worker
        /// membership in availableGroupIds, or else the first manager membership there; with
        /// neither, the group id and parent id fall back to 0 and the name to null.
        /// </summary>
        public static IEnumerable<ContactElementsViewModel> MapContactElements(string ownerId, ICollection<ApplicationRoleShort> ownerRoles, IEnumerable<ApplicationUser> users, IMapper mapper, InfoStructureAndContacModule contactModule, string companyId, IList<int> availableGroupIds, ICollection<string> hierarchiesIds, bool? loadRoles, bool? loadAllValues, ICache userCache, ICacheManager cacheManager, ICollection<UserStructureDeputy> deputiesStructure)
        {
            foreach (var user in users)
            {
                var userGroupWorker = user.Groups.FirstOrDefault(x => (x.Worker || x.WorkerErp) && availableGroupIds.Contains(x.GroupId));

                var structureGroup = userGroupWorker ?? user.Groups.FirstOrDefault(x => (x.Manager || x.ManagerErp) && availableGroupIds.Contains(x.GroupId));

                var userResource = mapper.Map<ApplicationUserMinimalViewModel>(user);

                // Null when the user has no membership in companyId; a malformed companyId makes
                // new Guid throw here for each user.
                userResource.UserName = user.ApplicationUserCompany.FirstOrDefault(x => x.CompanyId == new Guid(companyId))?.UserName;

                // Only deputy entries flagged HideHrData count toward hiding.
                var isUserFromDeputiesStructure = deputiesStructure.Where(x => x.HideHrData).Any(userFromDeputiesStructure => user.Id == userFromDeputiesStructure.UserId);

                var contactElements = new List<ComponentValue<string>>();

                // Hidden users get an empty list unless the viewer is that user or loadAllValues
                // is true. Here a null loadAllValues counts as false; the inner method never gets
                // to resolve it from permissions.
                if (!isUserFromDeputiesStructure || loadAllValues.GetValueOrDefault() || ownerId == user.Id)
                    contactElements = FormatValues(MapContactElements(ownerId, ownerRoles, user, contactModule, companyId, hierarchiesIds, loadRoles, loadAllValues, userCache, cacheManager)).ToList();

                yield return new ContactElementsViewModel(userResource, user.Id, user.DisplayName, structureGroup?.GroupId ?? 0, structureGroup?.Group?.ParentGroupId ?? 0, structureGroup?.Group.Name, contactElements);
            }
        }

        /// <summary>
        /// Runs the same filter and merge as the contact-aware Map but returns only the merged
        /// elements. An empty list comes back when the user has no membership in the company or no
        /// value survives. Any exception is swallowed, and the elements gathered so far are
        /// returned.
        /// </summary>
        public static List<ComponentValue<string>> MapContactElements(string ownerId, ICollection<ApplicationRoleShort> ownerRoles, ApplicationUser userToMap, InfoStructureAndContacModule contactModule, string companyId,
        ICollection<string> hierarchiesIds, bool? loadRoles, bool? loadAllValues, ICache userCache, ICacheManager cacheManager)
        {
            var now = DateTime.Now;

            var companyGuidId = new Guid(companyId);

            var selectedUserCompany = userToMap.ApplicationUserCompany.FirstOrDefault(c => c.CompanyId == companyGuidId);

            if (selectedUserCompany == null)
                return new List<ComponentValue<string>>();

            var resource = AdministrationUserResourceMapper.ToAdministrationUserContactResource(userToMap);

            resource.HasForeignIds = userToMap.ForeignIds.Any(c => c.CompanyId == companyGuidId);

            resource.UserName = selectedUserCompany.UserName;
            resource.Email = selectedUserCompany.Email;
            resource.Disabled = selectedUserCompany.Disabled;

            try
            {
                loadRoles ??= userToMap.CanLoadAllRoles(companyId, userCache);
                loadAllValues ??= userToMap.CanStructureAndContactAdminView(companyId, userCache);

                // Filtr na podstawie roli użytkownika logowanego (operatora listy) - pobranie wszystkich wartości tabelarcznych
                var ownerRolesIds = ownerId != userToMap.Id && (!loadAllValues.Value) ? ownerRoles.Where(c => c.Shortcut != "pracownik").Select(c => c.Id).ToList() : ownerRoles.Select(c => c.Id).ToList();

                // Unlike the dictionary in Map, a lookup in this array takes the first cached
                // component with a matching id, so duplicate ids do not throw.
                var includedHrComponentIds = userToMap.HrComponentContactUsers.Select(x => x.HrComponentModelId).ToArray();

                var hrComponentsFromCache = cacheManager.HrComponentCache.GetCache().Where(c => includedHrComponentIds.Contains(c.Id)).ToArray();

                foreach (var componentValue in userToMap.HrComponentContactUsers)
                {
                    var hrComponentFromCache = hrComponentsFromCache.FirstOrDefault(x => x.Id == componentValue.HrComponentModelId);

                    if (hrComponentFromCache is null) continue;

                    var showDatesInHrData = hrComponentFromCache.ShowDatesInHrData;
                    var sumMultiValueAmounts = hrComponentFromCache.SumMultivalueAmounts;

                    resource.StartDateName = hrComponentFromCache.StartDateName;
                    resource.EndDateName = hrComponentFromCache.EndDateName;

                    if (hrComponentFromCache.CompanyId != companyGuidId)
                        continue;

                    if (!(hrComponentFromCache.Type == HrComponentType.PersonalData || loadAllValues.Value || hrComponentFromCache.SkipRoles || ownerRolesIds.Any(c => hrComponentFromCache.GetRoles(ApplicationRoleHrComponentModelSource.UserRoles).Any(r => r.ApplicationRoleId == c))))
                        continue;

                    if (!(hrComponentFromCache.VisibleInUserDetails || hrComponentFromCache.VisibleInContactList))
                        continue;

                    // Values

                    var values = componentValue.Values.GetActualValues(now); // Values

                    foreach (var val in values)
                    {
                        if (val is null) continue;

                        if (hrComponentFromCache.Type == HrComponentType.MutltiValue)
                        {
                            var canLoadAttribute = val.ParentId.HasValue && contactModule.HrComponents.Any(c => c.Attributes.Any(att => att.ParentId == val.ParentId));

                            if (!canLoadAttribute) continue;

                            var hasPermissionsToTheAttribute = loadAllValues.Value || hrComponentFromCache.SkipRoles || ApplicationUserHelpers.HasPermissionsToTheAttributeValue(ownerRoles, hrComponentFromCache, val.ParentId.Value);

                            if (!hasPermissionsToTheAttribute) continue;
                        }

                        if (hrComponentFromCache.Type == HrComponentType.SingleValue)
                        {
                            var companyHasComponent = contactModule.HrComponents.All(c => c.Id != hrComponentFromCache.Id);

                            if (companyHasComponent) continue;
                        }

                        // Same hierarchy rule as in Map: only SkipRoles, hierarchy membership, the
                        // viewer themself or full access let values through.
                        if (!hrComponentFromCache.SkipRoles && !hierarchiesIds.Contains(userToMap.Id) && userToMap.Id != ownerId && (!loadAllValues.Value)) continue;

                        var key = hrComponentFromCache.Id.ToString();
                        var element = resource.ContactElements.FirstOrDefault(c => c.Key == key && c.ParentId == val.ParentId);
                        var value = val.GetValue(hrComponentFromCache.ValueType);

                        // Unlike Map, the timestamps are formatted with the invariant culture.
                        var startDate = val.StartDate?.ToUnixTimestamp().ToString(CultureInfo.InvariantCulture);
                        var endDate = val.EndDate?.ToUnixTimestamp().ToString(CultureInfo.InvariantCulture);

                        if (element == null)
                        {
                            var groupedData = new List<GroupedData> { new(startDate, endDate, val.Guid, val.ValueIndex) };

                            resource.ContactElements.Add(new ComponentValue<string>
                            {
                                Key = key,
                                Id = val.Id,
                                R2MedicalExamId = val.R2MedicalExamId,
                                Value = value,
                                ParentId = val.ParentId,
                                GroupedData = groupedData,
                                ShowDatesInHrData = showDatesInHrData,
                                PresentHoursAndMinutes = hrComponentFromCache.PresentHoursAndMinutes,
                                DecimalPipeFormat = hrComponentFromCache.DecimalPipe,
                                DecimalSeparatorSpace = hrComponentFromCache.DecimalSeparatorSpace,
                                Currency = hrComponentFromCache.Currency,
                                Procent = hrComponentFromCache.Procent,
                                SumMultiValueAmounts = sumMultiValueAmounts,
                                ValueType = hrComponentFromCache.ValueType,
                            });
                        }
                        else
                        {
                            // Merges a repeated component and parent into one " \n "-joined value,
                            // as in Map.
                            element.GroupedData.Add(new GroupedData(startDate, endDate, val.Guid, val.ValueIndex));
                            element.Value += " \n " + value;
                        }
                    }
                }

                if (loadRoles.Value)
                {
                    resource.Roles = resource.RolesTemp.Where(role => role.CompanyId == companyId).Select(c => new Key<int>
                    {
                        Id = c.Id
                    });

                    resource.AdditionalPermissions = resource.AdditionalPermissions.Where(c => c.CompanyId == companyId);
                }
                else
                {
                    resource.Roles = null;
                    resource.AdditionalPermissions = null;
                }

                resource.RolesTemp = null;

                // Returns a new empty list rather than null, so callers can always call ToList on
                // the result.
                if (resource.ContactElements.Count == 0)
                    return new List<ComponentValue<string>>();

                if (resource.HasPhoto == false)
                    resource.HasPhoto = null;

            }
            catch (Exception e) { }

            return resource.ContactElements.ToList();
        }

        /// <summary>
        /// Lazy: each element is formatted in place when the sequence is enumerated, and the same
        /// instances are yielded.
        /// </summary>
        private static IEnumerable<ComponentValue<string>> FormatValues(ICollection<ComponentValue<string>> elements)
        {
            foreach (var element in elements)
                yield return FormatValue(element);
        }

        /// <summary>
        /// Rewrites element.Value in place and returns the same object. Values of type Napis and
        /// Graphic pass through unchanged; every other type goes through summing, hour formatting,
        /// per-line number formatting and suffixes, in that order.
        /// </summary>
        private static ComponentValue<string> FormatValue(ComponentValue<string> element)
        {
            if (element.ValueType is ComponentValueType.Napis or ComponentValueType.Graphic)
                return element;

            string[] collection;

            // For summed components the joined lines collapse into one formatted total. Example:
            // "10 \n 20" becomes the FormatDecimal text of 30, with that component's decimal
            // settings.
            if (element.SumMultiValueAmounts && element.Value != null)
            {
                collection = element.Value.Split(" \n ");
                element.Value = collection.ParseToDoubles().Sum().FormatDecimal(element.DecimalPipeFormat, element.DecimalSeparatorSpace);
            }

            // Converts only when the whole current Value parses as decimal hours.
            if (element.PresentHoursAndMinutes && TimeSpanExtensions.TryParseDecimalHours(element.Value, out var timeSpanValue))
                element.Value = timeSpanValue.ToShortTime();

            // Splits again so that each line, or the single sum, is normalized on its own; a null
            // Value skips this block.
            collection = element.Value?.Split(" \n ");

            if (collection != null)
            {
                // Value is rebuilt from the pieces split off before the loop: the first piece
                // replaces it and later pieces are appended with " \n ".
                for (int i = 0; i < collection.Length; i++)
                {
                    string temp = collection[i].NumberStringCommaToDot();

                    // Example: "12 \n x" yields the FormatDecimal text of 12, then " \n ", then
                    // "x" as returned by NumberStringCommaToDot, because "x" does not parse.
                    if (double.TryParse(temp, NumberStyles.Float, CultureInfo.InvariantCulture, out double result))
                    {
                        string tempStrPointer = result.FormatDecimal(element.DecimalPipeFormat, element.DecimalSeparatorSpace);
                        element.Value = i == 0 ? tempStrPointer : element.Value + " \n " + tempStrPointer;
                    }
                    else
                    {
                        element.Value = i == 0 ? temp : element.Value + " \n " + temp;
                    }
                }
            }

            // The suffixes are independent, so a component flagged as both Procent and Currency
            // gets " %" and then " zł".
            if (element.Procent)
                element.Value += " %";

            if (element.Currency)
                element.Value += " zł";

            return element;
        }
    }
}
