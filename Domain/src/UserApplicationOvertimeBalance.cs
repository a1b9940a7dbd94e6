/*
 * Tracks one user application's overtime balance: remaining time from work days and from holidays,
 * whole days waiting to be collected, time already paid out, and the collect records that used
 * part of the balance. Balances are built by Create, CreateAggregate or Empty.
 * TryCollectTimeFromUserApplication and CollectDay take time off as leave,
 * TryPayTimeFromUserApplication moves time into the paid totals, and RestoreCollects adds
 * collected amounts back and drops their records. While exactly one day is pending, holiday time
 * up to WorkNorm is held for that day, and the pay and collect paths treat that hold differently.
 * GetDescription adds remaining, collected and paid time back together to show the full totals.
 */
using Domain.Common;
using Domain.Overtimes;
using Domain.StringBuilderPools;
using Domain.Enums;
using System.ComponentModel.DataAnnotations;
using Domain.Abstractions;
using Domain.Helpers;
using System.Globalization;

namespace Domain;

public class UserApplicationOvertimeBalance : BaseEntity, IOvertimeReport
{
	/// <summary>
	/// Records of time taken from this balance. The Collects region sums them, and RestoreCollects
	/// returns their amounts to the balance.
	/// </summary>
	public ICollection<UserApplicationOvertimeCollect> Collects { get; set; } = new List<UserApplicationOvertimeCollect>();

	/// <summary>
	/// Instances come from Create, CreateAggregate or Empty, and each of them must set the required
	/// WorkNorm.
	/// </summary>
	private UserApplicationOvertimeBalance()
	{
	}

	/// <summary>
	/// Zero means empty (see IsEmpty and Empty), and -1 marks an aggregate from CreateAggregate.
	/// Create rejects zero and negative ids.
	/// </summary>
	public int UserApplicationId { get; init; }
	public UserApplication UserApplication { get; init; }
	/// <summary>
	/// Caps how much holiday time is held for a single pending day. Aggregates and Empty use zero,
	/// so they hold nothing.
	/// </summary>
	public required TimeSpan WorkNorm { get; set; }
	/// <summary>
	/// The hold on holiday time applies only when this is exactly 1. CollectDay decrements it, and
	/// ShouldUseDay inside TryPayTimeFromUserApplication can set it to 0.
	/// </summary>
	public int DaysFromUserApplication { get; private set; }
	public TimeSpan TimeFromUserApplication { get; private set; }
	public TimeSpan TimeFromHolidayUserApplication { get; private set; }

	/// <summary>
	/// W przypadku gdy nadgodziny zostały pobrane ale nie wszystkie [24h], a dotyczą one całego dnia to traktowane one są tak jakby nie było ich dostępnych
	/// </summary>
	public TimeSpan TimeFromHolidayLockedByDayCollect => DaysFromUserApplication == 1
		? Math.Min(TimeFromHolidayUserApplication.Ticks, WorkNorm.Ticks).TicksToTimeSpan()
		: TimeSpan.Zero;


	/// <summary>
	/// Jeżeli jest pełny dzień (24h) zakumulowany to nie spodziewamy się wykorzystania jego w innym dniu
	/// </summary>
	public TimeSpan TimeFromHolidayAvailableToCollect => TimeFromHolidayUserApplication - TimeFromHolidayLockedByDayCollect;

	/// <summary>
	/// Its only effect here: together with skipLockedHolidayTime, it keeps
	/// TryPayTimeFromUserApplication from paying out the held holiday time.
	/// </summary>
	public bool IsAdditionalWorkFreeDay { get; init; }
	/// <summary>
	/// These paid totals grow only in TryPayTimeFromUserApplication. They also take in remainders
	/// under one minute that are swept to zero there.
	/// </summary>
	public TimeSpan TimePayedFromUserApplication { get; private set; }
	public TimeSpan TimePayedFromHolidayUserApplication { get; private set; }

	/// <summary>
	/// Row-version concurrency token for the persisted row.
	/// </summary>
	[Timestamp]
	public byte[] RowVersion { get; private set; }

	/// <summary>
	/// Validates only the id. Days and times are stored as given, and no paid or collected amounts
	/// are set.
	/// </summary>
	public static UserApplicationOvertimeBalance Create(int userApplicationId, int days, TimeSpan time,
		TimeSpan holidayTime, bool isAdditionalWorkFreeDay, TimeSpan workNorm)
	{
		if (userApplicationId <= 0)
		{
			throw new InvalidParameterException("UserApplicationId cannot be zero or negative");
		}

		return new UserApplicationOvertimeBalance
		{
			UserApplicationId = userApplicationId,
			DaysFromUserApplication = days,
			TimeFromUserApplication = time,
			TimeFromHolidayUserApplication = holidayTime,
			IsAdditionalWorkFreeDay = isAdditionalWorkFreeDay,
			WorkNorm = workNorm
		};
	}

	/// <summary>
	/// Merges several applications' figures into one object for display. The id of -1 keeps IsEmpty
	/// false. WorkNorm of zero means no holiday time is held. UserApplication supplies the date for
	/// the tooltip. The collects are copied into a new list.
	/// </summary>
	public static UserApplicationOvertimeBalance CreateAggregate(int days, TimeSpan time, TimeSpan holidayTime, UserApplication oneOfApplication, IEnumerable<UserApplicationOvertimeCollect> collects)
	{
		return new UserApplicationOvertimeBalance
		{
			UserApplicationId = -1,
			DaysFromUserApplication = days,
			TimeFromUserApplication = time,
			TimeFromHolidayUserApplication = holidayTime,
			UserApplication = oneOfApplication,
			Collects = collects.ToList(),
			WorkNorm = TimeSpan.Zero
		};
	}

	/// <summary>
	/// Builds a new instance on every read. Its id is 0, so IsEmpty is true and GetDescription
	/// returns nulls.
	/// </summary>
	public static UserApplicationOvertimeBalance Empty =>
		new()
		{
			WorkNorm = TimeSpan.Zero
		};

	public bool IsEmpty()
		=> UserApplicationId == 0;

	/// <summary>
	/// Converts a requested leave time into deductions from work and holiday overtime. For a
	/// non-owner, each hour of work overtime is worth 1.5 hours and each holiday hour is worth 2.
	/// The deductions are returned as raw time, not weighted time. deductedDays is always 0.
	/// </summary>
	public bool TryCollectTimeFromUserApplication(TimeSpan timeToCollect, bool asOwner,
		out TimeSpan deductedWorkDays,
		out TimeSpan deductedHolidays,
		out int deductedDays,
		bool collectHolidayTimeAsFirst = false)
	{
		// Owners collect at 1:1. Other users get 1.5x for work-day overtime and 2x for holiday
		// overtime.
		double payFactor = asOwner ? 1.0 : 1.5;
		double pay100Factor = asOwner ? 1.0 : 2.0;

		deductedDays = 0;

		TimeSpan availableWorkTime = TimeFromUserApplication;
		// When days are pending, only holiday time beyond the held portion can be collected. The
		// hold is non-zero only when Days is 1.
		TimeSpan availableHolidayTime = DaysFromUserApplication == 0 ? TimeFromHolidayUserApplication : TimeFromHolidayAvailableToCollect;

		// The weighted capacity, in ticks, that each pool can cover.
		long maxCollectableFromWork = (long)(availableWorkTime.Ticks * payFactor);
		long maxCollectableFromHoliday = (long)(availableHolidayTime.Ticks * pay100Factor);

		// If both pools together cannot cover the request, all available time is removed without
		// rounding and the method returns false. Any held holiday time stays in place.
		if (maxCollectableFromWork + maxCollectableFromHoliday < timeToCollect.Ticks)
		{
			deductedWorkDays = availableWorkTime;
			deductedHolidays = availableHolidayTime;
			TimeFromUserApplication -= deductedWorkDays;
			TimeFromHolidayUserApplication -= deductedHolidays;
			return false;
		}

		long remainingToCollectTicks = timeToCollect.Ticks;

		// Holiday-first order drains the 2x pool first. A non-owner then uses fewer raw hours for
		// the same request.
		if (collectHolidayTimeAsFirst)
		{
			// przeliczanie czasu na ticksy
			long collectedHolidayTicks = Math.Min(maxCollectableFromHoliday, remainingToCollectTicks);
			// The weighted ticks are divided by their factor to get the raw time to deduct.
			long workTicks = (long)((remainingToCollectTicks - collectedHolidayTicks) / payFactor);
			long holidayTicks = (long)(collectedHolidayTicks / pay100Factor);

			// Both deductions go through RoundToNearestMinute before they are subtracted, so the
			// balance moves by the rounded amounts.
			deductedWorkDays = TimeSpan.FromTicks(workTicks).RoundToNearestMinute();
			deductedHolidays = TimeSpan.FromTicks(holidayTicks).RoundToNearestMinute();

			TimeFromUserApplication -= deductedWorkDays;
			TimeFromHolidayUserApplication -= deductedHolidays;
		}
		else
		{
			// przeliczanie czasu na ticksy
			long collectedWorkTicks = Math.Min(maxCollectableFromWork, remainingToCollectTicks);
			// Worked example (non-owner, request 3h, work 1h, holiday 2h): work covers 1.5h, and
			// the holiday pool covers the other 1.5h.
			long collectedHolidayTicks = remainingToCollectTicks - collectedWorkTicks;

			// Continuing the example: 1.5h / 1.5 = 1h of work and 1.5h / 2 = 45m of holiday are
			// deducted.
			long finalWorkTicks = (long)(collectedWorkTicks / payFactor);
			long finalHolidayTicks = (long)(collectedHolidayTicks / pay100Factor);

			deductedWorkDays = TimeSpan.FromTicks(finalWorkTicks).RoundToNearestMinute();
			deductedHolidays = TimeSpan.FromTicks(finalHolidayTicks).RoundToNearestMinute();

			TimeFromUserApplication -= deductedWorkDays;
			TimeFromHolidayUserApplication -= deductedHolidays;
		}

		return true;
	}

	private TimeSpan ExtractLockedHolidayTime(TimeSpan workNorm)
	{
		return TimeFromHolidayUserApplication - Math.Min(TimeFromHolidayUserApplication.Ticks, workNorm.Ticks).TicksToTimeSpan();
	}

	/// <summary>
	/// Pays overtime at 1:1. Work time is used first, then holiday time, and the paid amounts are
	/// added to the paid totals. Returns false and pays everything available when the pool is too
	/// small.
	/// </summary>
	public bool TryPayTimeFromUserApplication(TimeSpan timeToPay, bool skipLockedHolidayTime,
		out TimeSpan deductedWorkDays,
		out TimeSpan deductedHolidays)
	{
		// The hold is read before any deduction. ShouldUseDay compares it with the holiday time
		// left after payment.
		var lockedTime = TimeFromHolidayLockedByDayCollect;
		void TransferIfLessThenMinute()
		{
			// jeżeli czas nadgodzin zbliża się do zera to traktować go jako zapłacony w całości
			//np. 24h 23m 59s zostanie zrolowane do 24h, przy zapłacie większej niż 23m 59s
			//W przeciwnym wypadku powstają mikro-nadgodziny w tym przypadku 24h 0 min 1 sek, przez co cały dzień jest blokowany"
			//ponizsza funkcjonalność jest priorytetowa i łamie SRP

			if (TimeFromUserApplication < TimeSpan.FromMinutes(1))
			{
				TimePayedFromUserApplication += TimeFromUserApplication;
				TimeFromUserApplication = TimeSpan.Zero;
			}

			if (TimeFromHolidayUserApplication < TimeSpan.FromMinutes(1))
			{
				TimePayedFromHolidayUserApplication += TimeFromHolidayUserApplication;
				TimeFromHolidayUserApplication = TimeSpan.Zero;
			}
		}

		// Example: WorkNorm 8h, Days 1, holiday 8h30m, so 8h is held. Paying 1h from holiday
		// leaves 7h30m, which is below 8h, so the day is dropped.
		void ShouldUseDay()
		{
			//The day shouldn't be available if company can't skip holyday time and there is locked time
			//E.g. owt company policy: 24h 10m, on balance there is 10m, and in request -> 24h 30m
			//in that case we shouldn't cost the day, we have payed 24h 10m in request and left 20m uncovered
			if (lockedTime > TimeFromHolidayUserApplication && DaysFromUserApplication == 1)
				DaysFromUserApplication = 0;
		}

		TimeSpan availableWorkTime = TimeFromUserApplication;
		// The held portion is excluded only when both flags are set. Otherwise the full holiday
		// time can be paid.
		TimeSpan availableHolidayTime = IsAdditionalWorkFreeDay & skipLockedHolidayTime
			? TimeFromHolidayAvailableToCollect
			: TimeFromHolidayUserApplication;

		long availableWorkTicks = availableWorkTime.Ticks;
		long availableHolidayTicks = availableHolidayTime.Ticks;
		long requestedTimeTicks = timeToPay.Ticks;

		// sprawdzanie zagregowanej puli nadgodzin
		if (availableWorkTicks + availableHolidayTicks < requestedTimeTicks)
		{
			// Everything available is paid. The sub-minute sweep is not run on this path.
			deductedWorkDays = availableWorkTime;
			deductedHolidays = availableHolidayTime;

			TimeFromUserApplication -= deductedWorkDays;
			TimeFromHolidayUserApplication -= deductedHolidays;

			TimePayedFromUserApplication += deductedWorkDays;
			TimePayedFromHolidayUserApplication += deductedHolidays;

			ShouldUseDay();

			return false;
		}

		// przeliczanie czasu na ticksy
		long paidFromWorkTicks = Math.Min(availableWorkTicks, requestedTimeTicks);
		// Holiday time covers only what work time could not. The pool check above guarantees it
		// fits.
		long paidFromHolidayTicks = requestedTimeTicks - paidFromWorkTicks;

		deductedWorkDays = TimeSpan.FromTicks(paidFromWorkTicks);
		deductedHolidays = TimeSpan.FromTicks(paidFromHolidayTicks);

		TimeFromUserApplication -= deductedWorkDays;
		TimeFromHolidayUserApplication -= deductedHolidays;

		TimePayedFromUserApplication += deductedWorkDays;
		TimePayedFromHolidayUserApplication += deductedHolidays;

		// The sweep must run before ShouldUseDay, so that a swept holiday remainder is counted as
		// used.
		TransferIfLessThenMinute();
		ShouldUseDay();

		return true;
	}

	/// <summary>
	/// Spends one pending day. When Days is 1, it also removes the held holiday time and returns it
	/// as the second value. When Days is more than 1, the hold is zero and no time is removed.
	/// </summary>
	public (TimeSpan minutes, TimeSpan holidayMinutes) CollectDay()
	{
		if (DaysFromUserApplication == 0)
			throw new InvalidOperationException("There is no available days to collect");

		var lockedDayTime = TimeFromHolidayLockedByDayCollect;
		// The subtraction happens before the negative check below, so when the exception is thrown
		// the holiday time has already changed and Days has not.
		TimeFromHolidayUserApplication -= lockedDayTime;

		if (TimeFromHolidayUserApplication < TimeSpan.Zero)
			throw new ArithmeticException("Time from holiday user application is less than zero");

		DaysFromUserApplication--;

		return (TimeSpan.Zero, lockedDayTime);
	}

	/// <summary>
	/// Only the time pools count. Pending days alone do not make this true.
	/// </summary>
	public bool HasTimeToCollect()
	{
		return TimeFromUserApplication + TimeFromHolidayUserApplication > TimeSpan.Zero;
	}

	private void ThrowIfNotEnoughBalanceToMove()
	{
		if (DaysFromUserApplication == 0 && TimeFromUserApplication == TimeSpan.Zero && TimeFromHolidayUserApplication == TimeSpan.Zero)
			throw new InvalidOvertimeException("Cannot make as marked if count is zero");
	}

	/// <summary>
	/// True once any collect record is attached.
	/// </summary>
	public bool Collected()
		=> Collects.Count > 0;

	/// <summary>
	/// Example: 2h paid and 1h left gives true. 2h paid and nothing left gives false.
	/// </summary>
	public bool PartiallyPayed()
		=> TimePayedFromUserApplication + TimePayedFromHolidayUserApplication > TimeSpan.Zero &&
		   HasTimeToCollect();

	public bool Received()
		=> !HasTimeToCollect();

	#region Presentation

	/// <summary>
	/// Joins an optional Received/Left header, the main overtime tooltip and one line per collect
	/// record. newLine is used only for the header and the collect lines. The main section uses the
	/// builder's own AppendLine.
	/// </summary>
	public string GetTooltip(string language, ErpSystemSettings erpSystemSettings, bool showMainInformation = true, int? srcId = null, string newLine = null, bool showReceivedLeftBar = false)
	{
		// The pooled builder is released when the method exits.
		using var pool = StringBuilderPool.Acquire();
		var tooltipBuilder = pool.Builder;

		newLine ??= Environment.NewLine;

		if (showReceivedLeftBar)
		{
			string receivedText = StaticTranslations.Translate(StaticTranslations.Keys.Received, erpSystemSettings, language);
			string leftText = StaticTranslations.Translate(StaticTranslations.Keys.Left, erpSystemSettings, language);
			tooltipBuilder.Append(receivedText + "/" + leftText + newLine + newLine);
		}

		if (showMainInformation)
			tooltipBuilder.Append(GetOvertimeTooltip(language, erpSystemSettings));

		foreach (var collect in Collects)
			tooltipBuilder.Append(collect.GetCollectTooltip() + newLine);

		return tooltipBuilder.ToString();
	}

	/// <summary>
	/// The local textColor collects the label shown to the user. It is returned in the first tuple
	/// slot, and the fixed white goes in textColor. Work and holiday figures are added into the
	/// label, and collect status can then replace the label and the colour.
	/// </summary>
	public (string mainText, string mainColor, string textColor, string partiallyReceivedText, string leftText) GetDescription(string language, ErpSystemSettings erpSystemSettings, bool convertToShortcut = true, bool allowEmptyValues = true)
	{
		if (IsEmpty())
			return (null, null, null, null, null);

		string partiallyReceivedText = string.Empty;
		string leftText = string.Empty;

		// *working time
		var workedTime = TimeFromUserApplication + TimeCollectedFromUserApplication() + TimePayedFromUserApplication;

		// workedTime is the original total of work overtime: remaining time plus collected time
		// plus paid time.
		string mainText =
			convertToShortcut ? workedTime.ToShortTime() : workedTime.TotalMinutes.ToString(Constants.Culture.GetPolishCulture());
		string textColor = "";
		string mainColor = "";
		if (workedTime > TimeSpan.Zero)
		{
			textColor = mainText;
			mainColor = "#2196f3";
		}

		var recTimeFromWorkedDays = TimeCollectedFromUserApplication();
		// Partial texts are set only while some, but not all, of the time has been collected. The
		// holiday check below overwrites them.
		if (recTimeFromWorkedDays > TimeSpan.Zero && recTimeFromWorkedDays < workedTime)
		{
			partiallyReceivedText = recTimeFromWorkedDays.ToShortTime();
			leftText = (workedTime - recTimeFromWorkedDays).ToShortTime();
		}

		// *holiday time
		var holidayTime = TimeFromHolidayUserApplication + TimeCollectedFromHolidayUserApplication() + TimePayedFromHolidayUserApplication;
		// Example: Days 1 and 8h of holiday time add the Day word and then the holiday time in
		// parentheses after any work time.
		if (DaysFromUserApplication > 0 || holidayTime > TimeSpan.Zero)
		{
			if (DaysFromUserApplication != 0)
				textColor += StaticTranslations.Translate(StaticTranslations.Keys.Day, erpSystemSettings, language);

			if (holidayTime != TimeSpan.Zero)
			{
				var tmpTime = convertToShortcut ? holidayTime.ToShortTime() :
					holidayTime.TotalMinutes.ToString(Constants.Culture.GetPolishCulture());

				textColor += $"({tmpTime})";
			}

			mainColor = "#2196f3";
		}

		var recTimeFromHolidayDays = TimeCollectedFromHolidayUserApplication();
		// If both pools are partly collected, the holiday figures replace the work figures set
		// above.
		if (recTimeFromHolidayDays > TimeSpan.Zero && recTimeFromHolidayDays < holidayTime)
		{
			partiallyReceivedText = recTimeFromHolidayDays.ToShortTime();
			leftText = (holidayTime - recTimeFromHolidayDays).ToShortTime();
		}


		// *collected time status
		if (DaysCollectedFromUserApplication() > 0)
		{
			// Any collected day replaces the whole label with Received and switches to the
			// collected colour.
			textColor = StaticTranslations.Translate(StaticTranslations.Keys.Received, erpSystemSettings, language);
			mainColor = "#673AB7";
		}

		if (TimeCollectedFromHolidayUserApplication() > TimeSpan.Zero)
		{
			if (workedTime == TimeSpan.Zero) //nie wyświetlj obu ilości w listach
				textColor = StaticTranslations.Translate(StaticTranslations.Keys.Received, erpSystemSettings, language);

			mainColor = "#673AB7";
		}

		// Gives a zero label in the matching format when callers need a non-empty value.
		if (!allowEmptyValues && string.IsNullOrWhiteSpace(textColor))
			textColor = convertToShortcut ? "00:00" : "0";

		return (textColor, mainColor, "#FFFFFF", partiallyReceivedText, leftText);
	}

	/// <summary>
	/// Builds the main tooltip block: the application's start date, a blank line, then a "label:
	/// value" line for each non-zero remaining or paid amount and for pending days. UserApplication
	/// must be loaded, because its StartDate is read.
	/// </summary>
	private string GetOvertimeTooltip(string language, ErpSystemSettings erpSystemSettings)
	{
		if (IsEmpty())
			return string.Empty;

		using var pool = StringBuilderPool.Acquire();
		var tooltipBuilder = pool.Builder;

		void ApplyValue(string value)
		{
			tooltipBuilder.Append(": ");
			tooltipBuilder.Append(value);
			tooltipBuilder.AppendLine();
		}

		tooltipBuilder.Append(UserApplication.StartDate.ToString("yyyy-MM-dd"));
		tooltipBuilder.AppendLine();
		tooltipBuilder.AppendLine();

		if (TimeFromUserApplication != TimeSpan.Zero)
		{
			tooltipBuilder.Append(StaticTranslations.Translate(StaticTranslations.Keys.OvertimeFromWorkedDays, erpSystemSettings, language));
			ApplyValue(TimeFromUserApplication.ToShortTime());
		}

		if (TimeFromHolidayUserApplication != TimeSpan.Zero)
		{
			tooltipBuilder.Append(StaticTranslations.Translate(StaticTranslations.Keys.OvertimeFromHolidays, erpSystemSettings, language));
			ApplyValue(TimeFromHolidayUserApplication.ToShortTime());
		}

		if (DaysFromUserApplication > 0)
		{
			tooltipBuilder.Append(StaticTranslations.Translate(StaticTranslations.Keys.DaysToCollect, erpSystemSettings, language));
			ApplyValue(DaysFromUserApplication.ToString(CultureInfo.CurrentCulture));
		}

		if (TimePayedFromUserApplication != TimeSpan.Zero)
		{
			tooltipBuilder.Append(StaticTranslations.Translate(StaticTranslations.Keys.PayedFromWorkedDays, erpSystemSettings, language));
			ApplyValue(TimePayedFromUserApplication.ToShortTime());
		}

		if (TimePayedFromHolidayUserApplication != TimeSpan.Zero)
		{
			tooltipBuilder.Append(StaticTranslations.Translate(StaticTranslations.Keys.PayedFromHolidays, erpSystemSettings, language));
			ApplyValue(TimePayedFromHolidayUserApplication.ToShortTime());
		}

		return tooltipBuilder.ToString();
	}

	#endregion

	#region Collects

	/// <summary>
	/// The next three methods total the collect records. They return zero when there are no
	/// records.
	/// </summary>
	public TimeSpan TimeCollectedFromUserApplication() =>
		Collects.Aggregate(TimeSpan.Zero, (acc, val) => acc + val.TimeCollectedFromUserApplication);

	public TimeSpan TimeCollectedFromHolidayUserApplication() =>
		Collects.Aggregate(TimeSpan.Zero, (acc, val) => acc + val.HolidayTimeCollectedFromUserApplication);

	public int DaysCollectedFromUserApplication() =>
		Collects.Sum(x => x.DaysCollectedFromUserApplication);

	/// <summary>
	/// Adds every record's amounts back to the balance, then removes all the records.
	/// </summary>
	public void RestoreCollects()
	{
		foreach (var collect in Collects)
		{
			TimeFromUserApplication += collect.TimeCollectedFromUserApplication;
			TimeFromHolidayUserApplication += collect.HolidayTimeCollectedFromUserApplication;
			DaysFromUserApplication += collect.DaysCollectedFromUserApplication;
		}

		Collects.Clear();
	}

	/// <summary>
	/// Restores only the records whose collecting application and balance id match a pair's First
	/// and Second.
	/// </summary>
	public void RestoreCollects(IEnumerable<IntPair> pairs)
	{
		// The matches are put into a list first, so adding them back and removing them use the
		// same set.
		var collectsToRestore = Collects.Where(x => pairs.Any(p => x.CollectingUserApplicationId == p.First && x.UserApplicationOvertimeBalanceId == p.Second)).ToList();

		foreach (var collect in collectsToRestore)
		{
			TimeFromUserApplication += collect.TimeCollectedFromUserApplication;
			TimeFromHolidayUserApplication += collect.HolidayTimeCollectedFromUserApplication;
			DaysFromUserApplication += collect.DaysCollectedFromUserApplication;
		}

		// Replaces Collects with a new list rather than removing the records from the existing
		// collection.
		Collects = Collects.Except(collectsToRestore).ToList();
	}
	#endregion

	(string hourInformation, string monthInformation, string amountInformation, string dayRangeInformation, string timeRangeInformation) IOvertimeReport.GetDescription(string language,
		ErpSystemSettings erpSystemSettings, bool convertToShortcut, bool allowEmptyValues) =>
		GetDescription(language, erpSystemSettings, convertToShortcut, allowEmptyValues);
}
