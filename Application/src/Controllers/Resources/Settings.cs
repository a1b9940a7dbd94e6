/*
 * Settings and configuration shapes for the contact module layout, license data, no-entry
 * tolerance, ordered permissions, overtime calculation and export history, and password rules. All
 * of them are property bags. Where a constructor exists, it creates the lists empty.
 * OrderedPermissionResource links to a parent and to child permissions, which forms a tree.
 */
using Domain;
using Domain.ApplicationModel;
using System.Collections.Generic;
using System;
using Domain.Helpers;
using Newtonsoft.Json;

namespace Application.Controllers.Resources
{
    /// <summary>
    /// Contact module view holding component groups and components, both empty lists after
    /// construction, plus three display flags.
    /// </summary>
    public class InfoStructureAndContacModule
    {
        public List<HrComponentGroupDto> HrComponentGroups { get; set; }
        public List<HrComponentModelResource> HrComponents { get; set; }
        public bool ContactShowPhoto { get; set; }
        public bool ContactHrElementsCaptionFromPrint { get; set; }
        public bool ContactHrElementsByGroup { get; set; }
        public InfoStructureAndContacModule()
        {
            HrComponentGroups = new List<HrComponentGroupDto>();
            HrComponents = new List<HrComponentModelResource>();
        }
    }

    /// <summary>
    /// License details in which Nip, the serials, the counter and the expiry date each sit next to
    /// a matching Check flag; ExpireDate is optional.
    /// </summary>
    public class LicenseResource
    {
        public int Id { get; set; }
        public bool IsActive { get; set; }
        public DateTime? ExpireDate { get; set; }
        public string Company { get; set; }
        public string Nip { get; set; }
        public string SerialERP { get; set; }
        public string SerialLE { get; set; }
        public int Counter { get; set; }
        public bool CheckNip { get; set; }
        public bool CheckSerial { get; set; }
        public bool CheckCounter { get; set; }
        public bool CheckExpireDate { get; set; }
        public ApplicationUserResource ApplicationUser { get; set; }
    }

    /// <summary>
    /// A tolerance time and a list of role ids, which is empty after construction.
    /// </summary>
    public class NoEntryToleranceConfigurationDto
    {
        public int NoEntryToleranceTime { get; set; }
        public IEnumerable<int> RoleIds { get; set; }

        public NoEntryToleranceConfigurationDto()
        {
            RoleIds = new List<int>();
        }
    }

    /// <summary>
    /// Node of a permission tree: Parent points up and Permissions lists the children. Permissions
    /// has no initializer, so it stays null until it is set.
    /// </summary>
    public class OrderedPermissionResource
    {
        public int Id { get; set; }
        public string CompanyId { get; set; }
        public string Name { get; set; }
        public string IdentityRoleId { get; set; }
        public bool IsHeader { get; set; }
        public bool IsActive { get; set; }
        public OrderedPermissionResource Parent { get; set; }
        public List<OrderedPermissionResource> Permissions { get; set; }
    }

    public class OvertimeCalculateInput
    {
        public List<string> UserIds { get; set; }
    }

    /// <summary>
    /// Core.Models resolves to Application.Core.Models because this namespace is nested under
    /// Application.
    /// </summary>
    public class OvertimeSummaryExportHistoryResource
    {
        public Core.Models.OvertimeExportStatus ExportStatus { get; set; }
        public DateTime CreatedDate { get; set; }
        public Core.Models.OvertimeSummarySource Source { get; set; }
        public double Value { get; set; }
    }

    /// <summary>
    /// Password policy covering length, required character classes, how many earlier passwords are
    /// checked, lifetime with days of expiry notice, and a generation type.
    /// </summary>
    public class PasswordConfigResource
    {
        public int Id { get; set; }
        public int LengthOfPassword { get; set; }
        public bool CapitalLetter { get; set; }
        public bool LowerLetter { get; set; }
        public bool SpecialCharacter { get; set; }
        public bool Digit { get; set; }
        public int NumberOfPasswordsBack { get; set; }
        public int PasswordLifeTime { get; set; }
        public int NotifyDaysBeforePasswordExpiry { get; set; }
        public bool BlockUserData { get; set; }
        public bool CheckServerDateTimeForApplications { get; set; }
        public PasswordGenerationType PasswordGenerationType { get; set; }
    }
}
