/*
 * Models a benefit loan attached to a user application and moves it through its statuses. For
 * housing-purpose loans it also keeps a monthly installment schedule. Create builds the loan from
 * a LoanDto. ToDecision, ChangeConditions, MakeDecision or ConfirmAcceptation, and then Payout or
 * ConfirmPayment advance the status, and Cancel stops the loan before payout. Pay spreads
 * repayments over the schedule and InvokeExpiration marks overdue installments. Most setters are
 * private, so state changes go through these methods, which throw or return a failed Result when
 * the current status does not allow the step.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Domain.Abstractions;
using Domain.Common;
using Domain.ComplexTypes;
using Domain.Dto;
using Domain.Enums;
using Domain.Helpers;


namespace Domain;

public class Loan : IBaseAuditableEntity
{
    public DateTime Created { get; set; }
    public string? CreatedBy { get; set; }
    public DateTime? LastModified { get; set; }
    public string? LastModifiedBy { get; set; }

    [JsonIgnore]
    public UserApplication UserApplication { get; private set; } = null!;
    public int UserApplicationId { get; private set; }
    
    public BasisForLoanEntitlement BasisForLoanEntitlement { get; private set; }
    public TypeOfBenefitLoan TypeOfBenefit { get; private set; }
    public decimal RequestedAmount { get; private set; }
    public DateOnly? RequestedDate { get; private set; }
    public decimal? CommitteeRecommendedAmount { get; set; }
    public decimal? TotalAmount { get; private set; }
    public LoanStatus Status { get; private set; }
    public DateOnly? ApplicationDate { get; private set; }
    public decimal PaymentAmount { get; private set; }
    public int? InstallmentsAmount { get; private set; }
    public decimal? MinimalIncome { get; private set; }
    public decimal? MaximumIncome { get; private set; }
    public DateOnly? PayoutDate { get; private set; }
    
    /// <summary>
    /// The list is exposed only through the read-only Installments, so entries are added, removed
    /// or cleared only inside this class.
    /// </summary>
    private readonly List<Installment> _installments = [];
    public IReadOnlyList<Installment> Installments => _installments;

    /// <summary>
    /// A paid loan with a schedule counts as settled only when every installment is Payed with
    /// nothing left to pay. A paid loan without installments is settled by its Payed status alone.
    /// </summary>
    public bool Settled => Status == LoanStatus.Payed && Installments.Count != 0
        ? Installments.All(x => x.Status == InstallmentStatus.Payed && x.ToPay == decimal.Zero)
        : Status == LoanStatus.Payed;

    public int Ordinal { get; private init; }
    /// <summary>
    /// Built again on each read from Ordinal, Created and the Year format type.
    /// </summary>
    public OrdinalNumber Number => new(Ordinal, Created, OrdinalNumber.FormatType.Year);
    /// <summary>
    /// EF Core uses this Timestamp value as a concurrency token, so saving over a row that has
    /// changed since it was loaded fails.
    /// </summary>
    [Timestamp] public byte[]? Version { get; private set; }

    #pragma warning disable CS8618
    /// <summary>
    /// Used by EF Core when loading rows and by the cache query that projects loans; new loans go
    /// through Create.
    /// </summary>
    public Loan()
    {
    }
    #pragma warning restore CS8618

    /// <summary>
    /// Create loan instance.
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="ArgumentException"></exception>
    public static Loan Create(LoanDto dto, int ordinal)
    {
        if(dto == null)
            throw new ArgumentNullException(nameof(dto), "Data cannot be null");

        // A housing loan needs an installment count of at most 24. A count of 0 passes this check,
        // and CalculateSchedule throws for it when RequestedDate is set. Other loan types get a
        // null count, which is also written back into the caller's dto.
        if (dto.TypeOfBenefit == TypeOfBenefitLoan.LoanForHousingPurposes)
        {
            if (dto.InstallmentsAmount is null or > 24 or < 0)
                throw new ArgumentException(
                    "Loan installments amount must be set and be greater than 0 and be less than 25");
        }
        else
        {
            dto.InstallmentsAmount = null;
        }
        
        // Status, the decided amounts and the dates not listed here keep their defaults until
        // later steps set them.
        var loan = new Loan
        {
            BasisForLoanEntitlement = dto.BasisForLoanEntitlement,
            TypeOfBenefit = dto.TypeOfBenefit,
            RequestedAmount = dto.RequestedAmount,
            RequestedDate = dto.RequestedDate,
            InstallmentsAmount = dto.InstallmentsAmount,
            MinimalIncome = dto.MinimalIncome,
            MaximumIncome = dto.MaximumIncome,
            Ordinal = ordinal
        };

        // The schedule is laid out from the requested month onward, so a housing loan without
        // RequestedDate gets no installments yet.
        if (loan.TypeOfBenefit == TypeOfBenefitLoan.LoanForHousingPurposes)
        {
            if (loan.RequestedDate.HasValue)
                loan.CalculateSchedule();
        }

        return loan;
    }

    /// <summary>
    /// Change loan conditions. If loan status is cancelled or rejected
    /// conditions cannot be changed.
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    /// <exception cref="ArgumentException"></exception>
    /// <exception cref="InvalidOperationException"></exception>
    public void ChangeConditions(LoanDto dto)
    {
        // Status and settlement are checked before the dto, so a closed loan throws
        // InvalidOperationException even when the dto is null.
        if (Status is LoanStatus.Cancelled or LoanStatus.Rejected)
            throw new InvalidOperationException("Loan cancelled or rejected");

        if (Settled)
            throw new InvalidOperationException("Loan already payed");
        
        if(dto == null)
            throw new ArgumentNullException(nameof(dto), "Data cannot be null");
        
        if (dto.TypeOfBenefit == TypeOfBenefitLoan.LoanForHousingPurposes)
        {
            if (dto.InstallmentsAmount is null or > 24 or < 0)
                throw new ArgumentException(
                    "Loan installments amount must be set and be greater than 0 and be less than 25");
        }
        
        if(dto.TypeOfBenefit == TypeOfBenefitLoan.LoanForHousingPurposes)
        {
            // The new count must be greater than the number of installments that are no longer
            // Awaiting. This keeps the number of new installments in CalculateSchedule above zero.
            // For example, with 3 paid or expired installments, a count of 3 throws and 4 is
            // accepted.
            if (dto.InstallmentsAmount <= _installments.Count(x => x.Status != InstallmentStatus.Awaiting) && dto.InstallmentsAmount != null)
                throw new ArgumentException(
                    "Loan installments amount must be greater then current payed or expired installments amount");

            // Only a permitted dto has to carry a requested date for a housing loan.
            if (dto.RequestedDate == null && dto is LoanPermittedDto)
                throw new ArgumentException("Loan requested date must be set");
        }

        // Switching to another benefit type drops the whole schedule, paid entries included.
        if (dto.TypeOfBenefit != TypeOfBenefitLoan.LoanForHousingPurposes)
        {
            dto.InstallmentsAmount = null;
            _installments.Clear();
        }
        
        BasisForLoanEntitlement = dto.BasisForLoanEntitlement;
        TypeOfBenefit = dto.TypeOfBenefit;
        InstallmentsAmount = dto.InstallmentsAmount;
        MinimalIncome = dto.MinimalIncome;
        MaximumIncome = dto.MaximumIncome;

        // Once a loan is paid, its requested amount and date, application date and decided amounts
        // stay fixed. Basis, type, installment count, income bounds and payment amount can still
        // change.
        var isNotPayed = Status != LoanStatus.Payed;

        if (isNotPayed)
        {
            RequestedAmount = dto.RequestedAmount;
            RequestedDate = dto.RequestedDate;
        }

        if (dto is LoanPermittedDto loanPermittedDto)
        {
            // The application date falls back to today when the dto gives none.
            if (isNotPayed)
                ApplicationDate = loanPermittedDto.ApplicationDate ?? DateTime.Now.ToDateOnly();

            PaymentAmount = loanPermittedDto.PaymentAmount;
        }

        // Each decision dto type sets only its own amounts, and only while the loan is not yet
        // paid.
        switch (dto)
        {
            case LoanDecisionDto loanDecisionDto when isNotPayed:
                TotalAmount = loanDecisionDto.TotalAmount;
                break;
            case LoanCommitteeDto loanCommitteeDto when isNotPayed:
                CommitteeRecommendedAmount = loanCommitteeDto.CommitteeRecommendedAmount;
                break;
            case LoanBothDto loanBothDto when isNotPayed:
                TotalAmount = loanBothDto.TotalAmount;
                CommitteeRecommendedAmount = loanBothDto.CommitteeRecommendedAmount;
                break;
        }

        // Setting a committee amount while the loan waits for a decision moves it on to
        // Acceptation.
        if (CommitteeRecommendedAmount != null && Status == LoanStatus.Decision)
            Status = LoanStatus.Acceptation;

        // The schedule is rebuilt after every change, so it reflects the new count and amounts.
        if(TypeOfBenefit == TypeOfBenefitLoan.LoanForHousingPurposes)
            CalculateSchedule();
    }

    public void ToDecision()
    {
        if (Status != LoanStatus.Registered)
            throw new InvalidOperationException("Loan status must be registered");
        
        Status = LoanStatus.Decision;
    }

    /// <summary>
    /// Cancel loan.
    /// </summary>
    public Result Cancel()
    {
        // Only statuses before payout are cancelled, and cancelling drops the schedule. Rejected,
        // Cancelled or Payed loans are left unchanged but still get Success.
        switch (Status)
        {
            case LoanStatus.Registered:
            case LoanStatus.Decision:
            case LoanStatus.Acceptation:
            case LoanStatus.Accepted:
                Status = LoanStatus.Cancelled;
                _installments.Clear();
                break;
        }
        return Result.Success();
    }

    /// <summary>
    /// Group acceptance of a loan waiting for acceptation, dated with the given time when it has no application date.
    /// </summary>
    public Result ConfirmAcceptation(DateTime date)
    {
        if (Status != LoanStatus.Acceptation)
            return Result.Failure("Loan status must be acceptation");
        try
        {
            // The date is filled in before MakeDecision runs, so MakeDecision keeps it instead of
            // using today. It stays set even if the decision then fails.
            ApplicationDate ??= date.ToDateOnly();
            // MakeDecision throws for a housing loan without RequestedDate, and the catch turns
            // that into a failed Result.
            MakeDecision(true);
        }
        catch (InvalidOperationException e)
        {
            return Result.Failure(e.Message);
        }
        return Result.Success();
    }

    /// <summary>
    /// Group payout of an accepted loan on the given date.
    /// </summary>
    public Result ConfirmPayment(DateTime date)
    {
        // Unlike Payout, a wrong status returns a failed Result, and the payout date comes from
        // the argument.
        if (Status != LoanStatus.Accepted)
            return Result.Failure("Loan status must be accepted");
        Status = LoanStatus.Payed;
        PayoutDate = date.ToDateOnly();
        return Result.Success();
    }

    /// <summary>
    /// Needs UserApplication to be loaded, because only its OwnerId is compared.
    /// </summary>
    public bool UserApplicationOwnerId(string? ownerId) => UserApplication.OwnerId == ownerId;
    
    /// <summary>
    /// Make decision.
    /// If approved is true and committee recommended amount is null, it is set to requested amount;
    /// if total amount is null, it is set to committee recommended amount.
    /// </summary>
    /// <exception cref="InvalidOperationException"></exception>
    public void MakeDecision(bool approve)
    {  
        // Rejection records today as the application date when none was set, and drops the
        // schedule.
        if (Status is (LoanStatus.Decision or LoanStatus.Acceptation) && !approve)
        {
            Status = LoanStatus.Rejected;
            var applicationDate = ApplicationDate ?? DateTime.Today.ToDateOnly();
            ApplicationDate = applicationDate;
            _installments.Clear();
        }

        else if (Status is (LoanStatus.Decision or LoanStatus.Acceptation) && approve)
        {
            if(TypeOfBenefit == TypeOfBenefitLoan.LoanForHousingPurposes)
                if(RequestedDate == null)
                    throw new InvalidOperationException("Loan requested date must be set");

            Status = LoanStatus.Accepted;

            // Missing amounts cascade while amounts already set are kept. For example,
            // RequestedAmount 10000 with no committee or total amount sets both of them to 10000.
            CommitteeRecommendedAmount ??= RequestedAmount;
            TotalAmount ??= CommitteeRecommendedAmount;
            
            var applicationDate = ApplicationDate ?? DateTime.Today.ToDateOnly();
            ApplicationDate = applicationDate;
        }
        else throw new InvalidOperationException("Loan status must be decision or acceptation");
    }

    /// <summary>
    /// Payout loan.
    /// </summary>
    /// <exception cref="InvalidOperationException"></exception>
    public void Payout(IDateTime date)
    {
        // Takes the payout date from the IDateTime abstraction, and throws where ConfirmPayment
        // would return a failure.
        if (Status != LoanStatus.Accepted)
            throw new InvalidOperationException("Loan status must be accepted");
        
        Status = LoanStatus.Payed;
        PayoutDate = date.Now.ToDateOnly();
    }

    public void Pay(decimal amount)
    {
        if (TypeOfBenefit != TypeOfBenefitLoan.LoanForHousingPurposes)
            throw new InvalidOperationException("Loan status must be registered");
        if (Status != LoanStatus.Payed)
            throw new InvalidOperationException("Loan status must be payed");
        if (amount <= decimal.Zero)
            throw new ArgumentException("Amount must be greater than 0");
        if (Settled)
            throw new InvalidOperationException("Loan installments are already settled");
        
        // Money goes to the oldest unpaid installments first. For example, with three installments
        // of 500 each still to pay, a payment of 700 settles the first and leaves 200 on the
        // second, which becomes NotPayed.
        foreach (var installment in _installments
                     .OrderBy(x => x.Date)
                     .Where(x => x.Status != InstallmentStatus.Payed))
        {
            // Stops once the payment has been used up exactly.
            if(amount == decimal.Zero)
                return;

            if (amount >= installment.ToPay)
            {
                amount -= installment.ToPay;
                installment.Status = InstallmentStatus.Payed;
                installment.PayedAmount += installment.ToPay;
                
            }
            else if (amount < installment.ToPay)
            {
                // A partial payment keeps the overdue mark by using ExpiredNotPayed for an
                // installment that had expired.
                installment.Status = installment.Status == InstallmentStatus.Expired
                    ? InstallmentStatus.ExpiredNotPayed
                    : InstallmentStatus.NotPayed;
                installment.PayedAmount += amount;
                return;
            }
        }
    }

    private void CalculateSchedule()
    {
        // A housing loan needs an installment count from 1 to 24 before a schedule can be built.
        if (TypeOfBenefit != TypeOfBenefitLoan.LoanForHousingPurposes || 
            InstallmentsAmount == null || InstallmentsAmount > 24 || InstallmentsAmount == 0)
            throw new InvalidOperationException(
                "Loan installments amount must be set and be greater than 0 and be less than 25");

        // Installments that are no longer Awaiting are kept with their amounts, and only the rest
        // of the total is spread again.
        var sumOfPaidInstallments = _installments
            .Where(x => x.Status != InstallmentStatus.Awaiting)
            .Sum(x => x.Amount);

        // The schedule total falls back from TotalAmount to the committee amount, and then to the
        // requested amount.
        var totalAmount = TotalAmount ?? CommitteeRecommendedAmount ?? RequestedAmount;
        
        var remainsToPay = totalAmount - sumOfPaidInstallments;
        _installments.RemoveAll(x => x.Status == InstallmentStatus.Awaiting);
        
        // Example: with 6 installments and 2 kept, 4 new installments share what remains of the
        // total.
        var installmentsToAdd = InstallmentsAmount.GetValueOrDefault() - _installments.Count;
        // Math.Round rounds half to even at two places. A total of 1000 over 3 new installments
        // gives 333.33 each.
        var equalInstallmentAmt = Math.Round(remainsToPay / installmentsToAdd, 2);

        for (var i = 0; i < InstallmentsAmount; i++)
        {
            var date = RequestedDate!.Value.AddMonths(i);
            // Months that already hold a kept installment are skipped, so the kept entries keep
            // their place in the monthly sequence.
            if(!_installments.Any(x => x.Date.Year == date.Year && x.Date.Month == date.Month))
            {
                // The final month takes whatever remains of the total, which absorbs rounding, so
                // 1000 split as 333.33 and 333.33 leaves 333.34 for the third. If that month is
                // already taken, no adjustment is made.
                if(InstallmentsAmount - 1 == i)
                    equalInstallmentAmt -= equalInstallmentAmt - (totalAmount - _installments.Sum(x => x.Amount));
                _installments.Add(new Installment(){ Amount = equalInstallmentAmt, Date = date });
            }
        }
    }

    public void InvokeExpiration(DateOnly today)
    {
        // Every unpaid installment dated before today becomes Expired, including partly paid
        // NotPayed or ExpiredNotPayed ones.
        foreach (var installment in _installments.Where(i => 
                     i.Status != InstallmentStatus.Payed && i.Date < today))
        {
            installment.Status = InstallmentStatus.Expired;
        }
    }

    /// <summary>
    /// Set loan permissions
    /// </summary>
    /// <exception cref="ArgumentException"></exception>
    public static (bool isRequestor, LoanPermissions permissions) SetPermissions(ApplicationUser user,
        BenefitManagementRoles managingRoles, Guid companyId,
        string? ownerId = null)
    {
        // The user's role ids for the company are read before the managing roles are validated,
        // and an invalid role set throws ArgumentException.
        var userRoles = user.GetUserRoleIds(companyId, false).Cast<int?>().ToArray();
        
        if(managingRoles.IsNotValid())
            throw new ArgumentException("Managing roles are not valid");
        
        // Committee and decision rights are each granted when the user holds the matching role id.
        // The first value of the returned tuple is true when the user owns the application.
        var permissions = new LoanPermissions(userRoles.Any(x => x == managingRoles.CommitteeRoleId),
            userRoles.Any(x => x == managingRoles.DecisionRoleId));
        
        return (user.Id == ownerId, permissions);
    }
}
