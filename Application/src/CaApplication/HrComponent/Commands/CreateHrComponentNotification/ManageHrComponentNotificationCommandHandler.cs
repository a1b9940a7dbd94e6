/*
 * Creates or updates an HR component notification for the current user's company, and the choice
 * depends on whether the request carries an Id. Handle first validates the request. A company must
 * be known, ElementId must not be below one, NotificationOne is required, and the two
 * application-date flags cannot both be set. Every role in Roles and RolesToSend must exist in
 * ApplicationRoles, and a given ApplicationId must match an application. It then either loads the
 * company's existing notification and overwrites its fields, reminder settings and child
 * collections, or builds a new one, and saves once, while GetElementById turns element and parent
 * ids into HR components of the same company or null.
 */
using Application.Abstractions;
using Application.Core.Exceptions;
using Domain;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Application.CaApplication.HrComponent.Commands.CreateHrComponentNotification;

/// <summary>
/// Handles both create and update through one command, and the outcome is the saved notification's
/// Id.
/// </summary>
public class ManageHrComponentNotificationCommandHandler :
        IRequestHandler<ManageHrComponentNotificationCommand, int?>
{
        /// <summary>
        /// Database context used for every query and for the single SaveChangesAsync made per call.
        /// </summary>
        private IAppDbContext _context;
        /// <summary>
        /// Supplies CompanyId, which scopes the notification lookup and element resolution and is
        /// stamped on new notifications.
        /// </summary>
        private ICurrentUserService _currentUserService;

        public ManageHrComponentNotificationCommandHandler(
                IAppDbContext context, ICurrentUserService currentUserService)
        {
                _context = context;
                _currentUserService = currentUserService;
        }

        public async Task<int?> Handle(ManageHrComponentNotificationCommand request, CancellationToken cancellationToken)
        {
                // These four lists are filled on whichever path runs and then assigned whole to
                // the notification, so an absent or empty request list leaves the matching
                // collection empty.
                var usersToExclude = new List<HrComponentNotificationExcludedUser>();
                var elementDictionaryValues = new List<HrComponentNotificationElementDictionaryValue>();
                var rolesList = new List<HrComponentNotificationRole>();
                var rolesToSendList = new List<HrComponentNotificationRoleToSend>();

                // Without a company there is nothing to scope the lookups by, so the call stops
                // here before any database access.
                var companyId = _currentUserService.CompanyId
                        ?? throw new SepException("Company can't be null");

                // ElementId is nullable, and a null value compares false here and passes. Only
                // explicit values such as 0 or -3 are rejected, and a null ElementId later yields
                // a null element.
                if (request.ElementId < 1)
                {
                        throw new SepException("Element can't be lower then one");
                }

                // NotificationOne is the only required reminder, while NotificationTwo and
                // NotificationInterval may be null.
                if (request.NotificationOne == null)
                { 
                        throw new SepException("NotificationOne can't be empty");
                }

                if (request.UseApplicationEndDate && request.UseApplicationCreateDate)
                { 
                        throw new SepException("UseApplicationEndDate and UseApplicationCreateDate cannot be true at the same time");
                }

                // All role ids are loaded once so both role lists can be checked in memory. If the
                // table has no roles, any non-empty role list fails.
                var appRolesIds = await _context.ApplicationRoles.Select(x => x.Id).ToListAsync(cancellationToken);

                // Each id must exist. Duplicates pass and later produce one link row per
                // occurrence. The error raised here is a plain Exception, not SepException.
                foreach (var role in request.Roles)
                {
                        if (!appRolesIds.Contains(role))
                        {
                                throw new Exception("Requested roles isn't correct");
                        }
                }

                foreach (var role in request.RolesToSend)
                {
                        if (!appRolesIds.Contains(role))
                        {
                                throw new Exception("Requested roles isn't correct");
                        }
                }

                // The application is looked up by id alone, and no company filter is applied to
                // it.
                if (request.ApplicationId != null)
                {
                        var application = await _context.Applications.FirstOrDefaultAsync(x => x.Id == request.ApplicationId, cancellationToken);
                        if (application == null)
                        {
                                throw new SepException("Application with this id not exist");
                        }
                }

                // A non-null Id selects the update path, which returns from inside this block.
                if (request.Id != null)
                {
                        // The lookup is scoped to the caller's company, so an Id belonging to
                        // another company gives the same not-found error. The includes load the
                        // related rows and reminder settings that are replaced below.
                        var notification = await _context.HrComponentNotifications
                        .Include(x => x.Roles)
                        .Include(x => x.RolesToSend)
                        .Include(x => x.ElementDictionaryValues)
                        .Include(x => x.ExcludedUserIds)
                        .Include(x => x.HrComponentNotificationOne)
                        .Include(x => x.HrComponentNotificationTwo)
                        .Include(x => x.HrComponentNotificationInterval)
                        .FirstOrDefaultAsync(x => x.CompanyId == companyId && x.Id == request.Id.Value, cancellationToken);

                        if (notification == null)
                        {
                                throw new SepException("Notification with this id not exist");
                        }
        
                        // On this path child rows get the existing notification's Id set
                        // explicitly, unlike on the create path.
                        if (request.ExcludedUserIds != null && request.ExcludedUserIds.Count > 0)
                        {
                                foreach (var user in request.ExcludedUserIds)
                                {
                                        usersToExclude.Add(new HrComponentNotificationExcludedUser
                                        {
                                                UserId = user,
                                                NotificationId = notification.Id
                                        });
                                }
                        }

                        if (request.ElementDictionaryValues != null && request.ElementDictionaryValues.Count > 0)
                        {
                                foreach (var value in request.ElementDictionaryValues)
                                {
                                        elementDictionaryValues.Add(new HrComponentNotificationElementDictionaryValue
                                        {
                                                Value = value,
                                                NotificationId = notification.Id
                                        });
                                }
                        }

                        foreach (var role in request.Roles)
                        {
                                rolesList.Add(new HrComponentNotificationRole
                                {
                                        RoleId = role,
                                        NotificationId = notification.Id
                                });
                        }

                        foreach (var role in request.RolesToSend)
                        {
                                rolesToSendList.Add(new HrComponentNotificationRoleToSend
                                {
                                        RoleId = role,
                                        NotificationId = notification.Id
                                });
                        }

                        // Each reminder is a new HrComponentNotificationDaysToSend built from the
                        // request's Value and Type rather than an edit of the loaded one. A null
                        // NotificationTwo or NotificationInterval sets that reminder to null.
                        notification.HrComponentNotificationOne = new HrComponentNotificationDaysToSend 
                        {
                                Value = request.NotificationOne.Value,
                                Type = request.NotificationOne.Type,
                        };
        
                        notification.HrComponentNotificationTwo = request.NotificationTwo == null ? null :
                                new HrComponentNotificationDaysToSend()
                                {
                                        Value = request.NotificationTwo.Value,
                                        Type = request.NotificationTwo.Type,
                                };

                        notification.HrComponentNotificationInterval = request.NotificationInterval == null ? null :
                                new HrComponentNotificationDaysToSend()
                                {
                                        Value = request.NotificationInterval.Value,
                                        Type = request.NotificationInterval.Type,
                                };

                        notification.Name = request.Name;
                        // As on the create path, the element and parent are resolved inside the
                        // current company, and one that is not found is stored as null.
                        var updateElement = request.ElementId != null ? await GetElementById(request.ElementId.Value, companyId, cancellationToken) : null;
                        var updateParent = request.ParentId != null ? await GetElementById(request.ParentId.Value, companyId, cancellationToken) : null;
                        // Element and parent are dynamic, so .Id is bound at run time from the
                        // anonymous projection. A missing component leaves the foreign key null
                        // rather than raising an error.
                        notification.ElementId = updateElement != null ? updateElement.Id : null;
                        notification.ParentId = updateParent?.Id;
                        notification.DictionaryId = request.DictionaryId;
                        // Collections are replaced as a whole with the lists built above, so the
                        // notification holds exactly what the request sent, not a merge with the
                        // loaded rows.
                        notification.ElementDictionaryValues = elementDictionaryValues;
                        notification.ApplicationId = request.ApplicationId;
                        notification.UserTemplate = request.UserTemplate;
                        notification.Subject = request.Subject;
                        notification.ManagerTemplateMulti = request.ManagerTemplateMulti;
                        notification.ExcludedUserIds = usersToExclude;
                        notification.Roles = rolesList;
                        notification.RolesToSend = rolesToSendList;
                        notification.SendToUser = request.SendToUser;
                        notification.SendToManager = request.SendToManager;
                        notification.NotificationStartDate = request.NotificationStartDate;
                        notification.NotificationEndDate = request.NotificationEndDate;        
                        notification.NotificationDate = request.NotificationDate;
                        notification.Type = request.Type;
                        notification.UseColoring = request.UseColoring;
                        notification.UseApplicationEndDate = request.UseApplicationEndDate;
                        notification.UseApplicationCreateDate = request.UseApplicationCreateDate;
                        // Two request flags collapse into one nullable value. If start is true the
                        // result is true whatever end says, start false with end true gives false,
                        // and both false gives null.
                        notification.UseExpirationStartDate = request.UseExpirationStartDate? true :(request.UseExpirationEndDate ? false : null);
                        notification.SendToSupervisorUpperInStructure = request.SendToSupervisorUpperInStructure;

                        // One save persists the scalar changes and the replaced collections
                        // together.
                        await _context.SaveChangesAsync(cancellationToken);

                        return notification.Id;
                }

                // Create path, reached only when Id is null. Element and parent are resolved
                // before the model is built, with the same company scoping and null-on-miss rule
                // as the update path.
                var element = request.ElementId != null ? await GetElementById(request.ElementId.Value, companyId, cancellationToken) : null;
                var parent = request.ParentId != null ? await GetElementById(request.ParentId.Value, companyId, cancellationToken) : null;

                // Child rows here carry no NotificationId, because they are attached through the
                // new notification's collections and take its key when saved.
                if (request.ExcludedUserIds != null && request.ExcludedUserIds.Count > 0)
                {
                        foreach (var user in request.ExcludedUserIds)
                        {
                                usersToExclude.Add(new HrComponentNotificationExcludedUser
                                {
                                        UserId = user,
                                });
                        }
                }

                if (request.ElementDictionaryValues != null && request.ElementDictionaryValues.Count > 0)
                {
                        foreach (var value in request.ElementDictionaryValues)
                        {
                                elementDictionaryValues.Add(new HrComponentNotificationElementDictionaryValue
                                {
                                        Value = value,
                                });
                        }
                }

                foreach (var role in request.RolesToSend)
                {
                        rolesToSendList.Add(new HrComponentNotificationRoleToSend
                        {
                                RoleId = role,
                        });
                }

                foreach (var role in request.Roles)
                {
                        rolesList.Add(new HrComponentNotificationRole
                        {
                                RoleId = role,
                        });
                }

                // CompanyId is set only on creation, and the update path keeps the stored company.
                var newModel = new HrComponentNotification();
                newModel.ElementId = element != null ? element.Id : null;
                newModel.ParentId = parent?.Id;
                newModel.DictionaryId = request.DictionaryId;
                newModel.ElementDictionaryValues = elementDictionaryValues;
                newModel.ApplicationId = request.ApplicationId;
                newModel.Name = request.Name;
                newModel.CompanyId = companyId;
                newModel.HrComponentNotificationOne = new HrComponentNotificationDaysToSend 
                {
                        Value = request.NotificationOne.Value,
                        Type = request.NotificationOne.Type,
                };
                newModel.HrComponentNotificationTwo = request.NotificationTwo == null ? null :
                        new HrComponentNotificationDaysToSend()
                        {
                                Value = request.NotificationTwo.Value,
                                Type = request.NotificationTwo.Type,
                        };

                newModel.HrComponentNotificationInterval = request.NotificationInterval == null ? null :
                        new HrComponentNotificationDaysToSend()
                        {
                                Value = request.NotificationInterval.Value,
                                Type = request.NotificationInterval.Type,
                        };
                newModel.Roles = rolesList;
                newModel.RolesToSend = rolesToSendList;
                newModel.ExcludedUserIds = usersToExclude;
                newModel.UserTemplate = request.UserTemplate;
                newModel.Subject = request.Subject;
                newModel.ManagerTemplateMulti = request.ManagerTemplateMulti;
                newModel.SendToUser = request.SendToUser;
                newModel.SendToManager = request.SendToManager;
                newModel.NotificationStartDate = request.NotificationStartDate;
                newModel.NotificationEndDate = request.NotificationEndDate;
                newModel.NotificationDate = request.NotificationDate;
                newModel.Type = request.Type;
                newModel.UseColoring = request.UseColoring;
                newModel.UseApplicationEndDate = request.UseApplicationEndDate;
                newModel.UseApplicationCreateDate = request.UseApplicationCreateDate;
                // Same mapping as on the update path: for example, start false with end true
                // stores false.
                newModel.UseExpirationStartDate = request.UseExpirationStartDate? true : (request.UseExpirationEndDate ? false : null);
                newModel.SendToSupervisorUpperInStructure = request.SendToSupervisorUpperInStructure;
                
                // AddAsync returns the tracked entry, and the Id is read from result.Entity after
                // SaveChangesAsync has inserted the row.
                var result = await _context.AddAsync(newModel, cancellationToken);
                await _context.SaveChangesAsync(cancellationToken);    

                return result.Entity.Id;
        }

        /// <summary>
        /// Returns either null or an anonymous object with Id, CompanyId, Name and ValueType typed
        /// as dynamic. Ids below one return null without a query. This matters for ParentId, since
        /// an ElementId below one is already rejected in Handle.
        /// </summary>
        private async Task<dynamic> GetElementById(int id, Guid companyId, CancellationToken cancellationToken)
        {
                if (id < 1)
                {
                        return null;
                }

                // AsNoTracking and the projection keep this a read-only lookup whose result is
                // used only for its Id. A component from another company is treated like a missing
                // one.
                return await _context.HrComponents.AsNoTracking()
                .Select(x => new
                {
                        x.Id,
                        x.CompanyId,
                        x.Name,
                        x.ValueType
                })
                .FirstOrDefaultAsync(x => x.CompanyId == companyId && x.Id == id , cancellationToken);
        }
}
