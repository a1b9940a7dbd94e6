/*
 * Keeps the application's user list, per-company structure-and-contact modules and a map of failed
 * two-factor attempts in one in-memory cache, each under its own fixed key. A single reader-writer
 * lock guards the user list and the module map: lookups and projections take the read lock, while
 * SetUsers, UpdateUsers, UpdateOrCreateUser and FillStructureAndContactModule take the write lock.
 * The private UnsafeCache accessor does no locking itself, so its callers enter the lock first.
 * SetUsers is the load step: it replaces the whole list, marks the cache loaded and raises
 * CacheLoaded. Most queries project the users of one company into DTO lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using Application.Controllers.Resources;
using Application.Core.Container;
using Application.Core.Exceptions;
using Application.Core.Models.Dto;
using Application.Core.Solid;
using Application.Core.Solid.Cache;
using Application.Core.Solid.UserEntities;
using Domain;
using Domain.Helpers;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;

namespace Infrastructure.Cache
{
    internal sealed class Cache : ICache
    {
        /// <summary>
        /// Private cache instance owned by this class; the three keys below are the only entries it
        /// is given.
        /// </summary>
        private readonly MemoryCache _cache = new MemoryCache(new MemoryCacheOptions());

        private const string CacheKey = "UserCache";
        private const string StructureAndContactModuleKey = "StructureAndContactModuleKey";
        private const string Unsuccessful2FactorAttemptsKey = "Unsuccessful2FactorAttemptsKey";

        /// <summary>
        /// Set only by SetUsers, so it stays false until the first full load, even if users were
        /// added through UpdateOrCreateUser or UpdateUsers before that.
        /// </summary>
        private bool _loaded;

        /// <summary>
        /// Created with the default policy, which does not allow recursion, so code holding this
        /// lock must not call another method here that enters it again.
        /// </summary>
        private readonly ReaderWriterLockSlim _memoryCacheLock = new ReaderWriterLockSlim();

        public List<Log> Logs { get; set; } = new List<Log>();

        public event CacheServiceLoadedHandler CacheLoaded;

        public bool Loaded => _loaded;

        public List<ApplicationUser> GetUsers()
        {
            // Read(get)
            try
            {
                // Returns the cached list itself, not a copy, so callers see later writes to it.
                // When nothing is stored yet, an empty list is created and stored so later reads
                // and writes share that same list.
                _memoryCacheLock.EnterReadLock();
                var result = _cache.Get<List<ApplicationUser>>(CacheKey);
                if (result == null)
                {
                    result = new List<ApplicationUser>();
                    _cache.Set(CacheKey, result);
                }
                return result;
            }
            finally
            {
                // Ensure that the lock is released.
                _memoryCacheLock.ExitReadLock();
            }
        }

        public List<ApplicationUser> Users => GetUsers();

        /// <summary>
        /// Strict lookup: a blank id throws NoNullAllowedException and an id with no cached user
        /// throws UserNotFoundException, while FindUser returns null in both cases.
        /// </summary>
        public ApplicationUser Find(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                throw new NoNullAllowedException($"User id is null");
            }

            return FindById(id) ?? throw new UserNotFoundException(id);
        }

        public ApplicationUser TryFind(int employeeId, Guid companyId)
        {
            // This returns null when no user has a foreign id for that company and employee
            // number. If several match, the first one in list order wins.
            // Read(get)
            try
            {
                _memoryCacheLock.EnterReadLock();
                // A user matches through any one of its foreign ids, so a user known in several
                // companies can be found with each company's employee number.
                var user = UnsafeCache.FirstOrDefault(c => c.ForeignIds.Any(f => f.CompanyId == companyId && f.ForeignId == employeeId));

                return user;
            }
            finally
            {
                _memoryCacheLock.ExitReadLock();
            }
        }

        public ApplicationUser FindUser(string id)
        {
            return string.IsNullOrWhiteSpace(id) ? null : FindById(id);
        }

        private ApplicationUser FindById(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                return null;
            }

            // Read(get)
            try
            {
                _memoryCacheLock.EnterReadLock();
                // Matches on Id only and returns the cached object, so changes to it change the
                // cache.
                return UnsafeCache.FirstOrDefault(u => u.Id == id);
            }
            finally
            {
                _memoryCacheLock.ExitReadLock();
            }
        }

        /// <summary>
        /// Unlocked accessor: callers must already hold _memoryCacheLock, read or write as their
        /// change needs. Like GetUsers it stores an empty list on first use, so Add, AddRange and
        /// RemoveAll on the result change the cached list.
        /// </summary>
        private List<ApplicationUser> UnsafeCache
        {
            get
            {
                var result = _cache.Get<List<ApplicationUser>>(CacheKey);
                if (result == null)
                {
                    result = new List<ApplicationUser>();
                    _cache.Set(CacheKey, result);
                }
                return result;
            }
        }

        public Dictionary<string, int> GetUnsuccessful2FactorAttempts()
        {
            // These two methods do not take _memoryCacheLock. A missing entry reads as a new empty
            // dictionary that is not stored, so changes to it are kept only once
            // SetUnsuccessful2FactorAttempts stores it.
            return _cache.Get<Dictionary<string, int>>(Unsuccessful2FactorAttemptsKey) ?? new Dictionary<string, int>();
        }

        public void SetUnsuccessful2FactorAttempts(Dictionary<string, int> unsuccessful2FactorAttempts)
        {
            _cache.Set(Unsuccessful2FactorAttemptsKey, unsuccessful2FactorAttempts);
        }

        public InfoStructureAndContacModule GetStructureAndContactModule(string companyId)
        {
            // The string must be a GUID; new Guid throws for null or badly formatted input, before
            // the lock is taken.
            var cId = new Guid(companyId);
            try
            {
                _memoryCacheLock.EnterReadLock();
                var modules = _cache.Get<Dictionary<Guid, InfoStructureAndContacModule>>(StructureAndContactModuleKey) ??
                              new Dictionary<Guid, InfoStructureAndContacModule>();
                // Returns null when no module is stored for the company, including when the module
                // map has never been filled.
                if (!modules.ContainsKey(cId))
                {
                    return null;
                }

                return modules[cId];
            }
            finally
            {
                _memoryCacheLock.ExitReadLock();
            }
        }

        public void FillStructureAndContactModule(string companyId, InfoStructureAndContacModule module)
        {
            if (module == null)
            {
                throw new ArgumentNullException("module");
            }
            if (String.IsNullOrWhiteSpace(companyId))
            {
                throw new ArgumentNullException("companyId");
            }

            var cId = new Guid(companyId);
            try
            {
                _memoryCacheLock.EnterWriteLock();
                var modules = _cache.Get<Dictionary<Guid, InfoStructureAndContacModule>>(StructureAndContactModuleKey) ??
                              new Dictionary<Guid, InfoStructureAndContacModule>();
                // An existing module for the same company is replaced, so two calls with one id
                // keep only the second module.
                if (modules.ContainsKey(cId))
                {
                    modules[cId] = module;
                }
                else
                {
                    modules.Add(cId, module);
                }

                // Stores the dictionary back under its key; on the first fill this is what puts
                // the new dictionary into the cache.
                _cache.Set(StructureAndContactModuleKey, modules);
            }
            finally
            {
                _memoryCacheLock.ExitWriteLock();
            }
        }

        public void UpdateOrCreateUser(ApplicationUser user)
        {
            // Write
            // Obtain the writer lock.
            try
            {
                _memoryCacheLock.EnterWriteLock();
                // Matches by Id only. A new user is added as given; for a known one, user.CopyTo
                // is called with the cached object as target, so the cached instance stays in the
                // list rather than being swapped out.
                var findUser = UnsafeCache.FirstOrDefault(c => c.Id == user.Id);
                if (findUser == null)
                {
                    UnsafeCache.Add(user);
                    return;
                }
                user.CopyTo(findUser);
            }
            finally
            {
                _memoryCacheLock.ExitWriteLock();
            }
        }

        public void SetUsers(List<ApplicationUser> users)
        {
            // Write
            try
            {
                // Obtain the writer lock.
                _memoryCacheLock.EnterWriteLock();
                // Stores the given list itself as the entry, replacing the prior list along with
                // any users added to it.
                _cache.Set(CacheKey, users);
            }
            finally
            {
                _memoryCacheLock.ExitWriteLock();
            }
            // Flag and event follow the release of the write lock, so handlers that call back into
            // this cache, such as GetUsers, do not try to take the read lock while the write lock
            // is held, which the non-recursive lock would reject.
            _loaded = true;
            CacheLoaded?.Invoke();
        }

        public List<ApplicationUser> GetUsersByCompany(Guid companyId, bool skipDisabled = false)
        {
            var users = Users;
            if (users == null)
            {
                throw new CacheItemNotFoundException<Guid>(companyId);
            }

            // Read
            try
            {
                _memoryCacheLock.EnterReadLock();
                // ToList copies the matching users inside the read lock, so the returned list does
                // not change when the cached list is rewritten later.
                return users.GetByCompanyId(companyId, skipDisabled).ToList();
            }
            finally
            {
                _memoryCacheLock.ExitReadLock();
            }
        }

        public List<ApplicationUserCompany> GetApplicationUsersCompany(Guid companyId, bool skipDisabled = false)
        {
            // Flattens each user's company entries and keeps only those for companyId; a user
            // linked to companies A and B, asked for A, contributes only its A entry.
            return GetUsersByCompany(companyId, skipDisabled).SelectMany(x => x.ApplicationUserCompany).Where(x => x.CompanyId == companyId)
                .ToList();
        }

        public IEnumerable<CacheUser> GetCacheUsers(List<string> filterUserIds = null)
        {
            try
            {
                _memoryCacheLock.EnterReadLock();
                // Projects every cached user into a CacheUser with lowercased permission names; a
                // null role name stays null rather than throwing.
                var users = UnsafeCache.Select(u => new CacheUser
                {
                    Id = u.Id,
                    DisplayName = u.DisplayName,
                    Companies = u.ApplicationUserCompany.Select(c => new CacheUserCompany
                    {
                        Email = c.Email,
                        CompanyId = c.CompanyId,
                        Disabled = c.Disabled
                    }).ToList(),
                    Roles = u.ApplicationRoleApplicationUser.Select(r => new CacheUserRole
                    {
                        RoleId = r.ApplicationRoleId,
                        CompanyId = r.ApplicationRole.CompanyId,
                        Perms = r.ApplicationRole.ApplicationRolePermission.Select(p => p.IdentityRole.Name)
                            .Select(c => c?.ToLower()).ToList()
                    }).ToList(),
                    AdditionalPerms = u.AdditionalRoles.Select(r => new CacheUserAdditionalPerm
                    {
                        CompanyId = r.CompanyId,
                        Perm = r.IdentityRole.Name?.ToLower()
                    }).ToList()
                });
                // The id filter runs on the projected sequence, and ToList forces projection and
                // filter while the read lock is still held.
                if (filterUserIds != null)
                {
                    users = users.Where(u => filterUserIds.Contains(u.Id));
                }
                return users.ToList();
            }
            finally
            {
                _memoryCacheLock.ExitReadLock();
            }
        }

        public IEnumerable<ApplicationUserShortModel> GetShortUsers(Guid companyId, ICollection<string> userIds = null, bool skipDisabled = false, bool ignoreSystemUsers = false)
        {
            try
            {
                _memoryCacheLock.EnterReadLock();
                // Only users with an entry for companyId are taken, so the First calls below find
                // one. Phone, email and Disabled come from that company entry, and skipDisabled
                // drops users disabled there even if they are active in another company.
                var users = UnsafeCache.Where(c => c.ApplicationUserCompany.Any(com => com.CompanyId == companyId)).Select(u => new ApplicationUserShortModel
                {
                    Id = u.Id,
                    DisplayName = u.DisplayName,
                    PhoneNumber = u.ApplicationUserCompany.First(com => com.CompanyId == companyId).PhoneNumber,
                    Email = u.ApplicationUserCompany.First(com => com.CompanyId == companyId).Email,
                    Disabled = u.ApplicationUserCompany.First(com => com.CompanyId == companyId).Disabled,
                    ErpId = u.GetErpId(companyId),
                    Groups = u.Groups.Where(c => c.Group.CompanyId == companyId).Select(g => new GroupShortModel
                    {
                        GroupId = g.GroupId,
                        GroupName = g.Group.Name,
                        Worker = g.Worker,
                        WorkerErp = g.WorkerErp
                    }).ToList(),
                    Roles = u.ApplicationRoleApplicationUser.Where(c => c.ApplicationRole.CompanyId == companyId).Select(r => new RoleShortModel
                    {
                        RoleId = r.ApplicationRoleId,
                        CanCopyToDeputy = r.ApplicationRole.CanCopyToDeputy,
                        Permissions = r.ApplicationRole.ApplicationRolePermission.Select(p=>p.IdentityRole.Name).ToList()
                    }).ToList(),
                    AdditionalPerms = u.AdditionalRoles.Where(r => r.CompanyId == companyId).Select(r=>r.IdentityRole.Name).ToList(),
                    WorkSchemes = u.WorkSchemes.Where(c=>c.CompanyId == companyId).ToList()
                }).Where(c => !skipDisabled || !c.Disabled);

                if (userIds != null)
                {
                    users = users.Where(u => userIds.Contains(u.Id));
                }

                if (ignoreSystemUsers)
                {
                    // Drops users whose display name is exactly one of these two spellings; any
                    // other casing is kept.
                    users = users.Where(x => x.DisplayName != "admin admin" && x.DisplayName != "Admin Admin");
                }

                return users;
            }
            finally
            {
                _memoryCacheLock.ExitReadLock();
            }
        }

        public List<ApplicationUserStructureDto> GetStructureUsers(Guid companyId, bool skipDisabled = false)
        {
            try
            {
                _memoryCacheLock.EnterReadLock();
                // Builds one DTO per user of the company: Company takes the first company entry
                // for companyId with its manager, disabled flag and deputies, and groups and roles
                // are narrowed to that company.
                return UnsafeCache.GetByCompanyId(companyId, skipDisabled).Select(u => new ApplicationUserStructureDto
                {
                    Id = u.Id,
                    DisplayName = u.DisplayName,
                    Company = u.ApplicationUserCompany.Where(c => c.CompanyId == companyId).Select(com =>
                        new ApplicationUserCompanyStructureDto
                        {
                            ManagerId = com.ManagerId,
                            Disabled = com.Disabled,
                            Deputies = com.UserDeputies.Select(d => new ApplicationUserDeputyStructureDto
                            {
                                StartDate = d.Start,
                                EndDate = d.End,
                                UserId = d.UserId,
                                GroupIds = d.Groups.Select(g => g.GroupId).ToList()
                            }).ToList()
                        }).First(),
                    Groups = u.Groups.Where(c => c.Group.CompanyId == companyId).Select(g =>
                        new ApplicationUserGroupStructureDto
                        {
                            GroupId = g.GroupId
                        }).ToList(),
                    Roles = u.ApplicationRoleApplicationUser
                        .Where(c => c.ApplicationRole.CompanyId == companyId).Select(r =>
                            new ApplicationUserRoleStructureDto
                            {
                                RoleId = r.ApplicationRoleId,
                                CanCopyToDeputy = r.ApplicationRole.CanCopyToDeputy
                            }).ToList()
                }).ToList();
            }
            finally
            {
                _memoryCacheLock.ExitReadLock();
            }
        }

        public ApplicationUserStructureDto GetUser(string id)
        {
            // Uses the user's first company entry and returns null when the id is blank, no user
            // has it, or the user has no company entries. The two calls run one after the other,
            // so the lock is never entered while already held.
            var company = FindUser(id)?.ApplicationUserCompany.FirstOrDefault();
            return company == null ? null : GetStructureUsers(company.CompanyId).FirstOrDefault(c => c.Id == id);
        }

        public void UpdateUsers(List<ApplicationUser> updatedUsers)
        {
            // ids is a lazy query over updatedUsers, evaluated inside RemoveAll while the write
            // lock is held.
            var ids = updatedUsers.Select(c => c.Id);
            // Write
            try
            {
                // Obtain the writer lock.
                _memoryCacheLock.EnterWriteLock();
                var users = UnsafeCache;

                // Replacement is remove-then-append, so updated users move to the end: cache A, B,
                // C with update B(new), D becomes A, C, B(new), D. Users not cached before are
                // added as well.
                users.RemoveAll(c => ids.Contains(c.Id));
                users.AddRange(updatedUsers);
            }
            finally
            {
                _memoryCacheLock.ExitWriteLock();
            }
        }
    }
}
