/*
 * Sends HR notification emails for one company: it loads that company's HR component notifications
 * and mails employees, their managers and holders of chosen roles when today falls on a configured
 * offset from some date. The notifications are split by type into element, date and application
 * lists, plus a subset of element notifications that have UseExpirationStartDate set. Each path
 * walks the company's cached users, drops excluded ids and users who share no role with the
 * notification, and builds NotificationData rows. Employee mails go out at once, while manager and
 * role-holder mails are collected as ManagerUsersBrief entries and sent later by
 * SendNotificationsToManagers. Mail bodies come from templates whose curly-brace sections are
 * repeated per data row, with bracketed placeholders filled in.
 */
using System.Net;
using System.Text.RegularExpressions;
using Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Domain.Enums;
using Domain.Helpers;
using MediatR;
using Domain.StringBuilderPools;
using Application.Abstractions;
using Application.Core.Container;
using Application.Core.Email;
using Application.Core.Solid.Cache;
using Application.DomainExtensions;

namespace Application.CaApplication.HrComponent.Commands.SendHrComponentNotificationCommand;

public partial class SendHrComponentNotificationCommandHandler : IRequestHandler<SendHrComponentNotificationCommand>
{
	private IAppDbContext context;
	private IEmailService emailService;
	private ICache cache;
	private ILogger<SendHrComponentNotificationCommand> logger;
	/// <summary>
	/// Bracketed placeholder tokens that ReplaceKeyStringToMessage replaces with NotificationData
	/// fields. The constructor sets them and nothing changes them afterwards.
	/// </summary>
	private readonly string _days;
	private readonly string _dict;
	private readonly string _element;
	private readonly string _application;
	private readonly string _applicationSubstantiation;
	private readonly string _applicationDays;
	private readonly string _applicationHours;
	private readonly string _applicationStart;
	private readonly string _applicationEnd;
	private readonly string _date;
	private ICacheManager cacheManager;
	/// <summary>
	/// Lazy match of the shortest text between { and }, with group 1 holding the inner text, so
	/// "a{x}b{y}" yields "x" and "y". ExtractBetweenCurlyBraces and CurlyBraces both use it, so
	/// both see the same sections.
	/// </summary>
	private const string BetweenCurlyBracesPattern = @"\{(.*?)\}";

	public SendHrComponentNotificationCommandHandler(
		IAppDbContext context,
		IEmailService emailService,
		ICache cache,
		ILogger<SendHrComponentNotificationCommand> logger,
		ICacheManager cacheManager
	)
	{
		this.context = context;
		this.emailService = emailService;
		this.cache = cache;
		this.logger = logger;
		this.cacheManager = cacheManager;
		this._days = "[Days]";
		this._dict = "[Dictionary]";
		this._element = "[Element]";
		this._application = "[Application]";
		this._applicationSubstantiation = "[ApplicationSubstantiation]";
		this._applicationDays = "[ApplicationDays]";
		this._applicationHours = "[ApplicationHours]";
		this._applicationStart = "[ApplicationStart]";
		this._applicationEnd = "[ApplicationEnd]";
		this._date = "[Date]";
	}

	/// <summary>
	/// Source-generated regex for the same pattern. Only ReplaceBetweenCurlyBraces uses it.
	/// </summary>
	[GeneratedRegex(BetweenCurlyBracesPattern)]
	private static partial Regex CurlyBraces();

	public async Task Handle(SendHrComponentNotificationCommand request, CancellationToken cancellationToken)
	{
		// The query is only composed here; each ToListAsync below runs it with a type filter. The
		// includes load everything the send paths read later (roles, offsets, interval, dictionary
		// values, excluded ids), and AsNoTracking keeps the loaded entities out of change
		// tracking.
		var hrComponentNotifications = context.HrComponentNotifications
			.Include(x => x.Roles)
			.Include(x => x.RolesToSend)
			.Include(x => x.HrComponentNotificationInterval)
			.Include(x => x.HrComponentNotificationTwo)
			.Include(x => x.HrComponentNotificationOne)
			.Include(x => x.ElementDictionaryValues)
			.Include(x => x.ExcludedUserIds)
			.AsNoTracking()
			.Where(x => x.CompanyId == request.CompanyId);

		var elementNotifications = await hrComponentNotifications
			.Where(x => x.Type == HrComponentNotificationType.Element).ToListAsync(cancellationToken);
		var dateNotifications = await hrComponentNotifications
			.Where(x => x.Type == HrComponentNotificationType.Date).ToListAsync(cancellationToken);
		var applicationNotifications = await hrComponentNotifications
			.Where(x => x.Type == HrComponentNotificationType.Application).ToListAsync(cancellationToken);
		// Filtered in memory from the element list, so a notification with UseExpirationStartDate
		// set is handled by both the element path and the expiration path.
		var expirationDateNotifications =
			elementNotifications.Where(x => x.UseExpirationStartDate != null).ToList();

		// The four paths run one after another. Each keeps its own row and brief lists and sends
		// its own manager mails, so nothing is shared between them except the injected services.
		await SendMailsForElementType(request, elementNotifications);
		await SendMailsForDateType(request, dateNotifications);
		await SendMailsForApplicationType(request, applicationNotifications, cancellationToken);
		await SendMailsForExpirationDateType(request, expirationDateNotifications);
	}

	private async Task SendMailsForExpirationDateType(SendHrComponentNotificationCommand request,
		List<HrComponentNotification> notifications)
	{
		// Rows and briefs build up across every notification and user here, and the briefs are
		// sent once after both loops.
		var groupedItems = new List<NotificationData>();
		var managersNotification = new List<ManagerUsersBrief>();
		var today = DateTime.Today;

		List<ApplicationUser> companyUsers = cache.GetUsersByCompany(request.CompanyId, true);

		foreach (var notification in notifications)
		{
			DateTime? notificationTwoDate = null;

			var element = await context.HrComponents.AsNoTracking().FirstOrDefaultAsync(
				x => x.Id == notification.ElementId);

			// This is a deferred sequence, so Contains re-enumerates the excluded ids for each
			// company user tested.
			var usersToExclude = notification.ExcludedUserIds.Select(x => x.UserId);
			var users = companyUsers.Where(x => !usersToExclude.Contains(x.Id));
			var roles = notification.Roles.Select(x => x.RoleId).ToList();

			if (notification.ElementId == null)
			{
				continue;
			}

			// For date-type elements only the first matching contact value is used, which cuts
			// contactUserValues to at most one entry below.
			var isDateType = element!.Type == HrComponentType.DateType;

			foreach (var user in users)
			{
				var sendMails = false;

				var allRoles = user.ApplicationRoleApplicationUser.Select(x => x.ApplicationRoleId);
				// A user must share at least one role id with notification.Roles. A notification
				// with no roles matches nobody.
				if (!roles.Intersect(allRoles).Any())
				{
					continue;
				}

				var contactUserValues = user.HrComponentContactUsers
					.SelectMany(x => x.Values)
					.Where(x => x.ParentId == notification.ElementId)
					.ToList();

				if (contactUserValues.Count == 0)
				{
					continue;
				}

				if (isDateType)
				{
					contactUserValues = contactUserValues.Take(1).ToList();
				}

				// With no dictionary configured, elementValues is empty, so dictValue below is
				// always null.
				var elementValues = notification.DictionaryId is null
					? []
					: user.GetElementValues(notification.DictionaryId.Value, notification.ElementId, cacheManager);

				foreach (var element_ in contactUserValues)
				{
					string? endDate = null;
					string? startDate = null;

					var dictValue = elementValues.FirstOrDefault(x => x.Guid == element_.Guid)?.Value;

					// When filter values are configured, a contact value goes on only if its
					// dictionary value, found by matching Guid, is one of them.
					if (notification.DictionaryId.HasValue && notification.ElementDictionaryValues.Count > 0)
					{
						string[] dictValues = notification.ElementDictionaryValues.Select(x => x.Value).ToArray();
						if (!dictValues.Contains(dictValue))
						{
							continue;
						}
					}

					// Both dates are written as yyyy-MM-dd so TryParseDateTime can read them back
					// as date-only values.
					if (element_.EndDate != null)
					{
						endDate = element_.EndDate.Value.ToString("yyyy-MM-dd");
					}

					if (element_.StartDate != null)
					{
						startDate = element_.StartDate.Value.ToString("yyyy-MM-dd");
					}

					var useExpirationStartDate = notification.UseExpirationStartDate!.Value;
					var value = useExpirationStartDate ? startDate : endDate;

					// The start or end date is chosen by the flag. When the chosen date does not
					// parse, the contact value is skipped.
					DateTime? elementDate = TryParseDateTime(value!);
					if (elementDate != null)
					{
						// Days counts from today to the element date. For example, an end date ten
						// days ahead gives 10.
						var notify = new NotificationData
						{
							UserId = user.Id,
							NotificationId = notification.Id,
							Date = value,
							Days = (elementDate.Value - DateTime.Today).Days,
							Dictionary = dictValue,
							Element = useExpirationStartDate ? element.StartDateName : element.EndDateName
						};

						// Offsets are subtracted from the element date. With an offset of 7 days,
						// an end date ten days ahead gives a send day three days ahead, so nothing
						// is sent today; an end date seven days ahead gives today.
						var notificationOneDate = GetCalculatedDateTime(elementDate.Value,
							notification.HrComponentNotificationOne!);
						if (notification.HrComponentNotificationTwo != null)
						{
							notificationTwoDate = GetCalculatedDateTime(elementDate.Value,
								notification.HrComponentNotificationTwo);
						}

						// The row is kept only when one of the two computed days is today.
						if (notificationOneDate != today &&
						    notificationTwoDate != today)
						{
							continue;
						}

						groupedItems.Add(notify);
						sendMails = true;
					}
				}

				if (!sendMails)
				{
					continue;
				}

				// The employee mail gets the rows gathered so far, made distinct by user,
				// notification and date. ReplaceKeyStringToMessage then keeps only this user's
				// rows for this notification.
				managersNotification = await CreateManagerBriefAndSendToUserExec(request,
					notification, user, managersNotification, [.. groupedItems.DistinctBy(x => (x.UserId, x.NotificationId, x.Date))]);
			}
		}

		await SendNotificationsToManagers(request, managersNotification, groupedItems);
	}

	/// <summary>
	/// For each notification, offsets are added to today to find accepted applications whose end,
	/// creation or start date lands on that day. For example, an offset of 3 days finds
	/// applications starting three days from now.
	/// </summary>
	private async Task SendMailsForApplicationType(SendHrComponentNotificationCommand request,
		List<HrComponentNotification> notifications, CancellationToken cancellationToken)
	{
		var today = DateTime.Today;
		var managersNotification = new List<ManagerUsersBrief>();
		var items = new List<NotificationData>();
		List<ApplicationUser> companyUsers = cache.GetUsersByCompany(request.CompanyId, true);

		foreach (var notification in notifications)
		{
			DateTime? applicationTwoDate = null;
			var usersToExclude = notification.ExcludedUserIds.Select(x => x.UserId);
			var users = companyUsers.Where(x => !usersToExclude.Contains(x.Id));
			var roles = notification.Roles.Select(x => x.RoleId).ToList();

			// These days depend only on today and the notification, so they are worked out once
			// per notification rather than per user.
			var applicationOneDate = GetCalculatedDateTime(today, notification.HrComponentNotificationOne!, true);
			if (notification.HrComponentNotificationTwo != null)
			{
				applicationTwoDate = GetCalculatedDateTime(today, notification.HrComponentNotificationTwo, true);
			}

			foreach (var user in users)
			{
				var allRoles = user.ApplicationRoleApplicationUser.Select(x => x.ApplicationRoleId);
				if (!roles.Intersect(allRoles).Any())
				{
					continue;
				}

				// Deferred query for this user's applications of the notification's application
				// type in this company, limited to status ApplicationStatus.Zaakceptowany. Each
				// FirstOrDefaultAsync below runs it again with its own date filter.
				var userApplications = context.UserApplications
					.Where(x => x.ApplicationId == notification.ApplicationId && x.CompanyId == request.CompanyId &&
					            x.Owner.Id == user.Id && x.Status == ApplicationStatus.Zaakceptowany)
					.AsNoTracking();

				// The application definition is loaded only for its Name in the rows.
				var application = await context.Applications.FindAsync(new object?[] { notification.ApplicationId });

				UserApplication? firstApplication;
				UserApplication? secondApplication = null;

				// The date field is chosen in order: end date when UseApplicationEndDate is set,
				// otherwise the date part of Created, otherwise the start date.
				if (notification.UseApplicationEndDate)
				{
					firstApplication = await userApplications
						.FirstOrDefaultAsync(x => x.EndDate == applicationOneDate, cancellationToken);
					if (applicationTwoDate.HasValue)
					{
						secondApplication = await userApplications
							.FirstOrDefaultAsync(x => x.EndDate == applicationTwoDate.Value, cancellationToken);
					}
				}
				else if (notification.UseApplicationCreateDate)
				{
					firstApplication = await userApplications
						.FirstOrDefaultAsync(x => x.Created.Date == applicationOneDate, cancellationToken);
					if (applicationTwoDate.HasValue)
					{
						secondApplication = await userApplications
							.FirstOrDefaultAsync(x => x.Created.Date == applicationTwoDate.Value, cancellationToken);
					}
				}
				else
				{
					firstApplication = await userApplications
						.FirstOrDefaultAsync(x => x.StartDate == applicationOneDate, cancellationToken);
					if (applicationTwoDate.HasValue)
					{
						secondApplication = await userApplications
							.FirstOrDefaultAsync(x => x.StartDate == applicationTwoDate.Value, cancellationToken);
					}
				}

				// When both offsets match an application, the first offset's day is the one
				// reported.
				DateTime? sendDate = firstApplication != null
					? applicationOneDate
					: secondApplication != null
						? applicationTwoDate
						: null;

				int? days = null;
				if (sendDate.HasValue)
				{
					// Days is the positive gap to sendDate. An offset of 3 days gives 3.
					days = (sendDate.Value - DateTime.Today).Days;
				}

				// The two rows share Date and Days from sendDate and differ only in which
				// application fills the application fields. Each is added only when its
				// application was found.
				var firstData = new NotificationData
				{
					UserId = user.Id,
					NotificationId = notification.Id,
					Date = sendDate?.ToString("yyyy-MM-dd"),
					Application = application?.Name,
					ApplicationDays = firstApplication?.WorkDays?.ToString(),
					ApplicationHours = firstApplication?.TimeTotalHours?.ToString(),
					ApplicationSubstantiation = firstApplication?.Substantiation,
					ApplicationStart = firstApplication?.StartDate.ToString("dd-MM-yyyy"),
					ApplicationEnd = firstApplication?.EndDate.ToString("dd-MM-yyyy"),
					Days = days
				};

				var secondData = new NotificationData
				{
					UserId = user.Id,
					NotificationId = notification.Id,
					Date = sendDate?.ToString("yyyy-MM-dd"),
					Application = application?.Name,
					ApplicationDays = secondApplication?.WorkDays?.ToString(),
					ApplicationHours = secondApplication?.TimeTotalHours?.ToString(),
					ApplicationSubstantiation = secondApplication?.Substantiation,
					ApplicationStart = secondApplication?.StartDate.ToString("yyyy-MM-dd"),
					ApplicationEnd = secondApplication?.EndDate.ToString("yyyy-MM-dd"),
					Days = days
				};

				if (firstApplication != null)
				{
					items.Add(firstData);
				}

				if (secondApplication != null)
				{
					items.Add(secondData);
				}

				// Nothing is sent for a user with no matching application.
				if (firstApplication == null && secondApplication == null)
				{
					continue;
				}

				// items holds rows for every user handled so far. Passing the whole list is
				// enough, because the body builder filters rows by user id and notification id.
				managersNotification = await CreateManagerBriefAndSendToUserExec(request, notification, user,
					managersNotification, items);
			}

			// This runs inside the notification loop, and the manager list is started afresh after
			// each send, so each brief is sent once.
			await SendNotificationsToManagers(request, managersNotification, items);
			managersNotification = new List<ManagerUsersBrief>();
		}
	}

	/// <summary>
	/// For each notification, today is compared with the offsets before NotificationDate. If an
	/// interval is configured, the comparison is repeated for a series of later dates up to
	/// NotificationEndDate.
	/// </summary>
	private async Task SendMailsForDateType(SendHrComponentNotificationCommand sendHrComponentNotificationCommand,
		List<HrComponentNotification> notifications)
	{
		var today = DateTime.Today;
		var managersNotification = new List<ManagerUsersBrief>();
		var items = new List<NotificationData>();
		List<ApplicationUser> companyUsers = cache.GetUsersByCompany(sendHrComponentNotificationCommand.CompanyId, true);

		foreach (var notification in notifications)
		{
			DateTime? notificationTwoDate = null;
			var usersToExclude = notification.ExcludedUserIds.Select(x => x.UserId);
			var users = companyUsers.Where(x => !usersToExclude.Contains(x.Id));
			var roles = notification.Roles.Select(x => x.RoleId).ToList();

			foreach (var user in users)
			{
				var allRoles = user.ApplicationRoleApplicationUser.Select(x => x.ApplicationRoleId);
				if (!roles.Intersect(allRoles).Any())
				{
					continue;
				}

				// The repeating branch runs only when the interval is non-zero and every date
				// bound is present. The start date must also not be after today. A zero interval
				// of days would never advance the loop below.
				if (notification.HrComponentNotificationInterval != null &&
				    notification.HrComponentNotificationInterval.Value != 0 &&
				    notification.NotificationEndDate.HasValue &&
				    notification.NotificationStartDate.HasValue &&
				    notification.NotificationDate.HasValue &&
				    notification.NotificationStartDate <= today)
				{
					// Stepping happens before each add, so the series starts one interval after
					// NotificationDate. For example, with NotificationDate at day 0, a 7-day
					// interval and an end at day 14, the dates are day 7, day 14 and day 21.
					var dates = new List<DateTime>();
					var date = notification.NotificationDate.Value;
					while (date <= notification.NotificationEndDate.Value)
					{
						date = GetCalculatedDateTime(date, notification.HrComponentNotificationInterval, true);
						dates.Add(date);
					}

					foreach (var intervalDate in dates)
					{
						// A row is added only when a computed day equals today, so most interval
						// dates add nothing.
						var data = new NotificationData { NotificationId = notification.Id };
						var notificationOneDate =
							GetCalculatedDateTime(intervalDate, notification.HrComponentNotificationOne!);
						if (notificationOneDate.Date == DateTime.Today)
						{
							data.UserId = user.Id;
							data.Date = notificationOneDate.ToString("yyyy-MM-dd");
							data.Days = (notificationOneDate - DateTime.Today).Days;
							items.Add(data);
						}

						if (notification.HrComponentNotificationTwo != null)
						{
							notificationTwoDate =
								GetCalculatedDateTime(intervalDate, notification.HrComponentNotificationTwo);
							if (notificationTwoDate.Value.Date == DateTime.Today)
							{
								data.UserId = user.Id;
								data.Date = notificationTwoDate.Value.ToString("yyyy-MM-dd");
								data.Days = (notificationTwoDate.Value - DateTime.Today).Days;
								items.Add(data);
							}
						}

						// This runs for every interval date. The callee checks IsDayToSend itself,
						// so only dates whose offset lands on today produce mails or brief
						// entries.
						managersNotification = await CreateManagerBriefAndSendToUser(sendHrComponentNotificationCommand,
							notificationOneDate, notificationTwoDate, notification, user, managersNotification, items);
					}

					// Skips the single-date branch below once the interval series has been
					// handled.
					continue;
				}

				// Without a usable interval, only NotificationDate itself is tested against the
				// two offsets.
				if (notification.NotificationDate.HasValue)
				{
					var data = new NotificationData { NotificationId = notification.Id };
					var notificationOneDate = GetCalculatedDateTime(notification.NotificationDate.Value,
						notification.HrComponentNotificationOne!);
					if (notificationOneDate.Date == DateTime.Today)
					{
						data.UserId = user.Id;
						data.Date = notificationOneDate.ToString("yyyy-MM-dd");
						data.Days = (notificationOneDate - DateTime.Today).Days;
						items.Add(data);
					}

					if (notification.HrComponentNotificationTwo != null)
					{
						notificationTwoDate = GetCalculatedDateTime(notification.NotificationDate.Value,
							notification.HrComponentNotificationTwo);
						if (notificationTwoDate.Value.Date == DateTime.Today)
						{
							data.UserId = user.Id;
							data.Date = notificationTwoDate.Value.ToString("yyyy-MM-dd");
							data.Days = (notificationTwoDate.Value - DateTime.Today).Days;
							items.Add(data);
						}
					}

					managersNotification = await CreateManagerBriefAndSendToUser(sendHrComponentNotificationCommand,
						notificationOneDate, notificationTwoDate, notification, user, managersNotification, items);
				}
			}

			// Like the application path, this sends the briefs built for this notification inside
			// the loop.
			await SendNotificationsToManagers(sendHrComponentNotificationCommand, managersNotification, items);
			managersNotification = new List<ManagerUsersBrief>();
		}
	}

	/// <summary>
	/// For each notification, the user's dated values for the element are tested against the
	/// offsets, optionally narrowed by dictionary values. Matching rows go into the employee mail
	/// and into manager and role briefs.
	/// </summary>
	private async Task SendMailsForElementType(SendHrComponentNotificationCommand sendHrComponentNotificationCommand,
		List<HrComponentNotification> notifications)
	{
		var groupedItems = new List<NotificationData>();
		var managersNotification = new List<ManagerUsersBrief>();

		List<ApplicationUser> companyUsers = cache.GetUsersByCompany(sendHrComponentNotificationCommand.CompanyId, true);

		foreach (var notification in notifications)
		{
			var element = await context.HrComponents.FirstOrDefaultAsync(
				x => x.Id == notification.ElementId &&
				     x.CompanyId == sendHrComponentNotificationCommand.CompanyId);

			// A null element leaves Element empty in the rows but does not stop the notification.
			string? elementName = element?.Name;

			DateTime? notificationTwoDate = null;
			var usersToExclude = notification.ExcludedUserIds.Select(x => x.UserId);
			var users = companyUsers.Where(x => !usersToExclude.Contains(x.Id));
			var roles = notification.Roles.Select(x => x.RoleId).ToList();

			foreach (var user in users)
			{
				var sendMails = false;

				var allRoles = user.ApplicationRoleApplicationUser.Select(x => x.ApplicationRoleId);
				if (!roles.Intersect(allRoles).Any())
				{
					continue;
				}

				// The raw value only decides whether the user is considered at all. The dates that
				// are actually checked come from GetValues.
				var elementValueRaw = user.TryGetHrValue(sendHrComponentNotificationCommand.CompanyId, notification.ElementId, notification.ParentId);
				var elementValue = TryParseDateTime(elementValueRaw!);

				// GetValues returns true to mean skip. Because of the short-circuit it runs only
				// when the raw value parsed.
				if (elementValue == null ||
				    GetValues(notification, user, out var elementDates, out var items, elementName))
				{
					continue;
				}

				foreach (var date in elementDates)
				{
					var notificationOneDate = GetCalculatedDateTime(date, notification.HrComponentNotificationOne!);
					if (notification.HrComponentNotificationTwo != null)
					{
						notificationTwoDate = GetCalculatedDateTime(date, notification.HrComponentNotificationTwo);
					}

					if (IsDayToSend(notificationOneDate, notificationTwoDate))
					{
						// Rows are matched to dates by their yyyy-MM-dd text. When two values
						// share a date, the first row is taken.
						var item = items.FirstOrDefault(x => x.Date == date.ToString("yyyy-MM-dd"));
						groupedItems.Add(item!);
						sendMails = true;
					}
				}

				if (sendMails)
				{
					// groupedItems spans all users and notifications. The body builder picks out
					// this user's rows for this notification.
					managersNotification = await CreateManagerBriefAndSendToUserExec(sendHrComponentNotificationCommand,
						notification, user, managersNotification, groupedItems);
				}
			}
		}

		await SendNotificationsToManagers(sendHrComponentNotificationCommand, managersNotification, groupedItems);
	}

	/// <summary>
	/// Returns true when the user has nothing to send, and false otherwise. It fills one date and
	/// one row for each element value that parses as a date.
	/// </summary>
	private bool GetValues(HrComponentNotification notification, ApplicationUser user, out List<DateTime> elementDates,
		out List<NotificationData> items, string? elementName)
	{
		elementDates = new List<DateTime>();
		items = new List<NotificationData>();

		// With a dictionary filter, the dictionary values that match the configured list supply
		// Guids. Only element values with one of those Guids are used, which pairs each date with
		// its dictionary entry.
		if (notification.DictionaryId.HasValue && notification.ElementDictionaryValues.Count > 0)
		{
			var dictionaryValues =
				user.GetElementValues(notification.DictionaryId.Value, notification.ParentId, cacheManager);
			string[] dictValues = notification.ElementDictionaryValues.Select(x => x.Value).ToArray();
			var matchingValues = dictionaryValues.Where(x => dictValues.Contains(x.Value)).ToList();
			if (!matchingValues.Any())
			{
				return true;
			}

			var guids = matchingValues.Select(x => x.Guid).ToList();
			if (guids.Count == 0)
			{
				return true;
			}

			var elementValues = user
				.GetElementValues(notification.ElementId!.Value, notification.ParentId, cacheManager)
				.Where(x => guids.Contains(x.Guid));

			foreach (var component in elementValues)
			{
				var date = TryParseDateTime(component.Value);
				if (date.HasValue)
				{
					elementDates.Add(date.Value);
					items.Add(new NotificationData
					{
						UserId = user.Id,
						NotificationId = notification.Id,
						Date = date.Value.ToString("yyyy-MM-dd"),
						Dictionary = matchingValues.FirstOrDefault(x => x.Guid == component.Guid)?.Value,
						Days = (date.Value - DateTime.Today).Days,
						Element = elementName
					});
				}
			}

			// Only the filtered branch treats zero dates as a skip. The other branch returns false
			// with empty lists, and the caller's loop then adds nothing.
			if (elementDates.Count == 0)
			{
				return true;
			}
		}
		else
		{
			// Without a filter, every dated element value counts. The dictionary text is looked up
			// by Guid when a dictionary is set.
			var elementValues =
				user.GetElementValues(notification.ElementId!.Value, notification.ParentId, cacheManager);
			var dictionaryValues = notification.DictionaryId.HasValue
				? user.GetElementValues(notification.DictionaryId.Value, notification.ParentId, cacheManager)
				: [];

			foreach (var element in elementValues)
			{
				var date = TryParseDateTime(element.Value);
				if (date.HasValue)
				{
					elementDates.Add(date.Value);
					items.Add(new NotificationData
					{
						UserId = user.Id,
						NotificationId = notification.Id,
						Date = date.Value.ToString("yyyy-MM-dd"),
						Days = (date.Value - DateTime.Today).Days,
						Element = elementName,
						Dictionary = dictionaryValues.FirstOrDefault(x => x.Guid == element.Guid)?.Value
					});
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Used by the date path. It decides for itself whether today is a send day, then updates
	/// manager and role briefs and mails the employee. An existing brief is matched here by manager
	/// id alone.
	/// </summary>
	private async Task<List<ManagerUsersBrief>> CreateManagerBriefAndSendToUser(
		SendHrComponentNotificationCommand sendHrComponentNotificationCommand, DateTime notificationOneDate,
		DateTime? notificationTwoDate, HrComponentNotification notification, ApplicationUser user,
		List<ManagerUsersBrief> managersNotification, List<NotificationData> items)
	{
		var isDayToSend = IsDayToSend(notificationOneDate, notificationTwoDate);

		if ((notification.SendToManager || notification.SendToSupervisorUpperInStructure) && isDayToSend)
		{
			// The direct manager comes from the user's company data. The higher manager is that
			// manager's own manager, and is null when the direct manager is not found.
			var managerId = user.GetManagerId(sendHrComponentNotificationCommand.CompanyId);

			var manager = cache.FindUser(managerId);
			var managerNotificationUser =
				managersNotification.FirstOrDefault(x => x.Manager.Id == managerId);
			var higherManagerId = manager?.GetManagerId(sendHrComponentNotificationCommand.CompanyId);
			var higherManger = cache.FindUser(higherManagerId);
			var higherManagerNotificationUser =
				managersNotification.FirstOrDefault(x => x.Manager.Id == higherManagerId);

			var managerEmail = manager?.ApplicationUserCompany.FirstOrDefault(x =>
					x.CompanyId == notification.CompanyId)
				?.Email;
			var higherManagerEmail = higherManger?.ApplicationUserCompany.FirstOrDefault(x =>
					x.CompanyId == notification.CompanyId)
				?.Email;

			// An existing brief for the manager gets the user added. Otherwise a new brief is
			// created only when the manager has an email for this company.
			if (notification.SendToManager && managerNotificationUser != null)
			{
				managerNotificationUser.Users.Add(user);
			}
			else if (notification.SendToManager && manager != null && !string.IsNullOrEmpty(managerEmail))
			{
				managersNotification.Add(new ManagerUsersBrief
				{
					Manager = manager, ManagerEmail = managerEmail, Notification = notification, Users = [user]
				});
			}

			if (notification.SendToSupervisorUpperInStructure && higherManagerNotificationUser != null)
			{
				higherManagerNotificationUser.Users.Add(user);
			}
			else if (notification.SendToSupervisorUpperInStructure && higherManger != null &&
			         !string.IsNullOrEmpty(higherManagerEmail))
			{
				managersNotification.Add(new ManagerUsersBrief
				{
					Manager = higherManger,
					ManagerEmail = higherManagerEmail,
					Notification = notification,
					Users = [user]
				});
			}
		}

		// Role holders are added only on a send day. This runs whether or not manager sending is
		// enabled.
		CreateNotificationsToRoles(notification, managersNotification, user, isDayToSend);

		string? email =
			user.ApplicationUserCompany.FirstOrDefault(x => x.CompanyId == notification.CompanyId)?.Email;

		if (!string.IsNullOrEmpty(email) && notification.SendToUser && isDayToSend)
		{
			// The result of CreateArgs is used as non-null. Every mail gets fresh args, so body
			// and recipient do not carry over.
			var args = (await emailService.CreateArgs(sendHrComponentNotificationCommand.CompanyId, context))!;
			args.Body = ReplaceKeyStringToMessage(notification.UserTemplate!, notification.Id, items, [user]);
			args.Subject = string.IsNullOrEmpty(notification.Subject) ? notification.Name : notification.Subject;
			args.To = email;
			var company = await context.Companies.FindAsync(new object[]
				{ sendHrComponentNotificationCommand.CompanyId });
			// Send errors come back as text in Item2 and are logged rather than thrown, so one
			// failed mail does not stop the rest.
			string? errors = (await emailService.SendUserHrComponentNotification(args, company!)).Item2;
			if (!string.IsNullOrEmpty(errors))
			{
				logger.LogError(errors);
			}
		}

		return managersNotification;
	}

	/// <summary>
	/// Users holding any role in RolesToSend get the employee added to their brief. One person who
	/// is both manager and role holder shares a single brief keyed by their id and the notification,
	/// so the employee can appear twice in it.
	/// </summary>
	private void CreateNotificationsToRoles(HrComponentNotification notification,
		List<ManagerUsersBrief> managersNotification, ApplicationUser user, bool isDayToSend = true)
	{
		if (!isDayToSend)
		{
			return;
		}

		var rolesToRedirect = notification.RolesToSend.Select(x => x.RoleId);

		using (var companyUsers = cache
			       .GetUsersByCompany(notification.CompanyId, true)
			       .Where(x => x.ApplicationRoleApplicationUser.Any(c =>
				       rolesToRedirect.Contains(c.ApplicationRoleId))).GetEnumerator())
		{
			while (companyUsers.MoveNext())
			{
				var companyUser = companyUsers.Current;
				var email = companyUser.ApplicationUserCompany
					.FirstOrDefault(x => x.CompanyId == notification.CompanyId)?.Email;
				if (string.IsNullOrEmpty(email))
				{
					continue;
				}

				var notificationUser = managersNotification.FirstOrDefault(x => x.Manager.Id == companyUser.Id && x.Notification?.Id == notification.Id);
				if (notificationUser != null)
				{
					notificationUser.Users.Add(user);
				}
				else
				{
					managersNotification.Add(new ManagerUsersBrief
					{
						Manager = companyUser, ManagerEmail = email, Notification = notification,
						Users = new List<ApplicationUser>(1) { user }
					});
				}
			}
		}
	}

	/// <summary>
	/// Used by the element, expiration and application paths, whose callers have already decided
	/// today is a send day. Here an existing brief is matched by both manager id and notification
	/// id, so one manager gets a separate brief for each notification.
	/// </summary>
	private async Task<List<ManagerUsersBrief>> CreateManagerBriefAndSendToUserExec(
		SendHrComponentNotificationCommand sendHrComponentNotificationCommand,
		HrComponentNotification notification, ApplicationUser user, List<ManagerUsersBrief> managersNotification,
		List<NotificationData> items)
	{
		if (notification.SendToManager || notification.SendToSupervisorUpperInStructure)
		{
			var managerId = user.GetManagerId(sendHrComponentNotificationCommand.CompanyId);

			var manager = cache.FindUser(managerId);
			var managerNotificationUser =
				managersNotification.FirstOrDefault(x => x.Manager.Id == managerId && x.Notification?.Id == notification.Id);
			var higherManagerId = manager?.GetManagerId(sendHrComponentNotificationCommand.CompanyId);
			var higherManger = cache.FindUser(higherManagerId);
			var higherManagerNotificationUser =
				managersNotification.FirstOrDefault(x => x.Manager.Id == higherManagerId && x.Notification?.Id == notification.Id);

			var managerEmail = manager?.ApplicationUserCompany.FirstOrDefault(x =>
					x.CompanyId == notification.CompanyId)
				?.Email;
			var higherManagerEmail = higherManger?.ApplicationUserCompany.FirstOrDefault(x =>
					x.CompanyId == notification.CompanyId)
				?.Email;

			if (notification.SendToManager && managerNotificationUser != null)
			{
				managerNotificationUser.Users.Add(user);
			}
			else if (notification.SendToManager && manager != null && !string.IsNullOrEmpty(managerEmail))
			{
				managersNotification.Add(new ManagerUsersBrief
				{
					Manager = manager, ManagerEmail = managerEmail, Notification = notification, Users = [user]
				});
			}

			if (notification.SendToSupervisorUpperInStructure && higherManagerNotificationUser != null)
			{
				higherManagerNotificationUser.Users.Add(user);
			}
			else if (notification.SendToSupervisorUpperInStructure && higherManger != null &&
			         !string.IsNullOrEmpty(higherManagerEmail))
			{
				managersNotification.Add(new ManagerUsersBrief
				{
					Manager = higherManger, ManagerEmail = higherManagerEmail, Notification = notification,
					Users = [user]
				});
			}
		}

		// Passing true always adds the role holders, since the caller has made the send-day check.
		CreateNotificationsToRoles(notification, managersNotification, user, true);

		string? email =
			user.ApplicationUserCompany.FirstOrDefault(x => x.CompanyId == notification.CompanyId)?.Email;

		if (!string.IsNullOrEmpty(email) && notification.SendToUser)
		{
			var args = (await emailService.CreateArgs(sendHrComponentNotificationCommand.CompanyId, context))!;
			args.Body = ReplaceKeyStringToMessage(notification.UserTemplate!, notification.Id, items, [user]);
			args.Subject = string.IsNullOrEmpty(notification.Subject) ? notification.Name : notification.Subject;
			args.To = email;
			var company = await context.Companies.FindAsync(new object[]
				{ sendHrComponentNotificationCommand.CompanyId });
			string? errors = (await emailService.SendUserHrComponentNotification(args, company!)).Item2;
			if (!string.IsNullOrEmpty(errors))
			{
				logger.LogError(errors);
			}
		}

		return managersNotification;
	}

	/// <summary>
	/// Sends one mail per brief to its stored ManagerEmail. The body is built from the
	/// notification's ManagerTemplateMulti, with the brief's users and the shared rows.
	/// </summary>
	private async Task SendNotificationsToManagers(SendHrComponentNotificationCommand sendHrComponentNotificationCommand,
		List<ManagerUsersBrief> managersNotification, List<NotificationData> items)
	{
		foreach (var managerUsersBrief in managersNotification)
		{
			// The company is looked up again for each brief and passed to the mail service.
			var company =
				await context.Companies.FindAsync(new object[] { sendHrComponentNotificationCommand.CompanyId });
			var notification = managerUsersBrief.Notification;
			// The template is HTML-decoded before expansion. skipUserLine false adds a numbered
			// name heading for each user.
			var body = ReplaceKeyStringToMessage(WebUtility.HtmlDecode(notification.ManagerTemplateMulti!),
				notification.Id, items,
				managerUsersBrief.Users, false);
			var args = (await emailService.CreateArgs(sendHrComponentNotificationCommand.CompanyId, context))!;
			args.Body = body;
			args.Subject = string.IsNullOrEmpty(notification.Subject) ? notification.Name : notification.Subject;
			args.To = managerUsersBrief.ManagerEmail;
			string? errors = (await emailService.SendUserHrComponentNotification(args, company!)).Item2;
			if (!string.IsNullOrEmpty(errors))
			{
				logger.LogError(errors);
			}
		}
	}

	/// <summary>
	/// For each user, brace section and row of that user and notification, the section text is
	/// appended, its placeholders are filled, and the result is added to one string. Every brace
	/// section in the template is then replaced by that same combined string. For example, "Hi
	/// {[Days] days}" with rows of Days 3 and 5 becomes "Hi 3 days5 days".
	/// </summary>
	private string ReplaceKeyStringToMessage(string template, int notificationId, List<NotificationData> items,
		List<ApplicationUser> users, bool skipUserLine = true)
	{
		var text = string.Empty;

		var matches = ExtractBetweenCurlyBraces(template);

		using PooledStringBuilder p = StringBuilderPool.Acquire();
		var stringBuilder = p.Builder;

		for (int x = 0; x < users.Count; x++)
		{
			var user = users[x];
			var userMessages =
				items.Where(x => x.UserId == user.Id && x.NotificationId == notificationId).ToList();

			foreach (var line in matches)
			{
				foreach (var notificationData in userMessages)
				{
					stringBuilder.Append(line);

					if (!skipUserLine)
					{
						// The heading goes to the front of the builder and is numbered from 1,
						// with <br> before every user after the first. The builder is cleared
						// after each row, so the heading appears before each of that user's rows.
						string prefix = x > 0 ? "<br>" : string.Empty;
						stringBuilder.Insert(0, $"{prefix}<p>{x + 1}. {WebUtility.HtmlEncode(user.DisplayName)}</p>");
					}

					stringBuilder.Replace(_dict, WebUtility.HtmlEncode(notificationData.Dictionary));
					// A null Days prints as an empty string, because a null nullable int formats
					// as empty.
					stringBuilder.Replace(_days, WebUtility.HtmlEncode(notificationData.Days.ToString()));
					stringBuilder.Replace(_application, WebUtility.HtmlEncode(notificationData.Application));
					stringBuilder.Replace(_applicationSubstantiation,
						WebUtility.HtmlEncode(notificationData.ApplicationSubstantiation));
					stringBuilder.Replace(_applicationHours, WebUtility.HtmlEncode(notificationData.ApplicationHours));
					stringBuilder.Replace(_applicationDays, WebUtility.HtmlEncode(notificationData.ApplicationDays));
					stringBuilder.Replace(_applicationStart, WebUtility.HtmlEncode(notificationData.ApplicationStart));
					stringBuilder.Replace(_applicationEnd, WebUtility.HtmlEncode(notificationData.ApplicationEnd));
					stringBuilder.Replace(_element, WebUtility.HtmlEncode(notificationData.Element));
					stringBuilder.Replace(_date, WebUtility.HtmlEncode(notificationData.Date));

					// The builder is cleared after each row, so every row starts again from the
					// bare section text.
					text += stringBuilder.ToString();
					stringBuilder.Clear();
				}
			}
		}

		return ReplaceBetweenCurlyBraces(template, text);
	}

	/// <summary>
	/// There is one brief per recipient id and notification. Users can repeat when the same employee
	/// is added more than once.
	/// </summary>
	private class ManagerUsersBrief
	{
		public required ApplicationUser Manager { get; init; }
		public string? ManagerEmail { get; init; }
		/// <summary>
		/// Used as part of the brief key, and as the source of the template and subject when the
		/// brief is sent.
		/// </summary>
		public HrComponentNotification? Notification { get; init; }
		public required List<ApplicationUser> Users { get; init; }
	}

	/// <summary>
	/// One row per date or application matched for a user and notification. Rows are picked for a
	/// mail by UserId and NotificationId.
	/// </summary>
	private class NotificationData
	{
		public string UserId { get; set; }
		public int NotificationId { get; set; }
		/// <summary>
		/// Signed whole days from today to the row's date. The element path can give negative
		/// values for past dates.
		/// </summary>
		public int? Days { get; set; }
		public string? Dictionary { get; init; }
		public string? Element { get; init; }
		public string? Application { get; init; }
		public string? ApplicationDays { get; init; }
		public string? ApplicationHours { get; init; }
		public string? ApplicationSubstantiation { get; init; }
		public string? ApplicationStart { get; set; }
		public string? ApplicationEnd { get; set; }
		/// <summary>
		/// Kept as yyyy-MM-dd text in the element paths, which is what the element path matches on
		/// when choosing a row.
		/// </summary>
		public string? Date { get; set; }
	}

	/// <summary>
	/// Returns the inner text of each brace pair in order, so "{a}{b}" gives a and b. A template
	/// with no braces gives an empty list, and the body is then the template unchanged.
	/// </summary>
	private static List<string> ExtractBetweenCurlyBraces(string input)
	{
		var matches = new List<string>();
		string pattern = BetweenCurlyBracesPattern;

		foreach (Match match in Regex.Matches(input, pattern))
		{
			matches.Add(match.Groups[1].Value);
		}

		return matches;
	}

	/// <summary>
	/// Every brace section, braces included, is replaced by the same text.
	/// </summary>
	private static string ReplaceBetweenCurlyBraces(string input, string text)
	{
		return CurlyBraces().Replace(input, text);
	}

	/// <summary>
	/// By default the offset is subtracted, to find the day before a date on which to send. With
	/// add set it is added, to step forward from a date. Month offsets use AddMonths, which moves
	/// the 31st onto the last day of a shorter month. An unknown type returns the date unchanged.
	/// </summary>
	private static DateTime GetCalculatedDateTime(DateTime date, HrComponentNotificationDaysToSend obj,
		bool add = false)
	{
		if (add)
		{
			return obj.Type switch
			{
				DaysValueType.Days => date.AddDays(obj.Value),
				DaysValueType.Week => date.AddDays(obj.Value * 7),
				DaysValueType.Month => date.AddMonths(obj.Value),
				_ => date
			};
		}

		return obj.Type switch
		{
			DaysValueType.Days => date.AddDays(-obj.Value),
			DaysValueType.Week => date.AddDays(-obj.Value * 7),
			DaysValueType.Month => date.AddMonths(-obj.Value),
			_ => date
		};
	}

	/// <summary>
	/// Only date parts are compared, so the time of day on either value does not matter.
	/// </summary>
	private static bool IsDayToSend(DateTime notificationOne, DateTime? notificationTwo)
	{
		var today = DateTime.Today;
		if (notificationOne.Date == today)
		{
			return true;
		}

		return notificationTwo.HasValue && notificationTwo.Value.Date == today;
	}

	/// <summary>
	/// Tries yyyy-MM-dd first, then the pattern with time, where hh is the 12-hour field in .NET
	/// format strings. The result is cut to midnight so it compares equal to DateTime.Today-based
	/// values.
	/// </summary>
	private DateTime? TryParseDateTime(string elementValue)
	{
		var value = DateTimeExtensions.ToDateTime(elementValue, "yyyy-MM-dd") ??
		            DateTimeExtensions.ToDateTime(elementValue, "yyyy-MM-dd hh:mm:ss");
		return value?.Date;
	}
}
