/*
 * Exposes HTTP endpoints for benefit applications: eligibility checks, changes to conditions, the
 * decision and start steps, installment payments, group actions, and the list and installment
 * views. Every action except the installments view builds a query or command from route,
 * query-string or body values, passes it to Mediator.Send and returns the task through
 * FromResultAsync. The installments view reads straight from the injected loan repository instead.
 * One class-level policy governs access to all actions.
 */
using Application.Core.Authorization;
using Application.Core.Repositories.Loan;
using Application.CaApplication.Loan.Commands;
using Application.CaApplication.Loan.Dto;
using Application.CaApplication.Loan.Queries;
using Application.DevExtreme;
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Data.ResponseModel;
using Domain.Dto;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;

namespace Presentation.Controllers
{
    /// <summary>
    /// The policy sits on the class, so it covers every action below; no action adds its own
    /// Authorize attribute.
    /// </summary>
    [Authorize(Policy = AuthRoles.CanApplicationCreate)]
    [Route("api/[controller]")]
    public class BenefitController : CoreController
    {
        private ILoanRepository _loanRepository;

        public BenefitController(ILoanRepository loanRepository)
        {
            _loanRepository = loanRepository;
        }

        /// <summary>
        /// Both values come from the path, e.g. GET api/Benefit/12/zfss-eligibility/abc gives
        /// applicationId 12 and potentialOwnerId "abc".
        /// </summary>
        [HttpGet("{applicationId}/zfss-eligibility/{potentialOwnerId}")]
        public Task<IActionResult> GetZfssEligibility(int applicationId, string potentialOwnerId)
        {
            return FromResultAsync(Mediator.Send(new GetZfssEligibilityQuery(applicationId, potentialOwnerId)));
        }

        [HttpGet("vacation-subsidy-eligibility/{potentialOwnerId}")]
        public Task<IActionResult> GetVacationSubsidyEligibility(string potentialOwnerId)
        {
            return FromResultAsync(Mediator.Send(new GetVacationSubsidyEligibilityQuery(potentialOwnerId)));
        }

        /// <summary>
        /// The id comes from the route and the new conditions from the JSON body, and both go into
        /// one command.
        /// </summary>
        [HttpPut("{userApplicationId}")]
        public Task<IActionResult> ChangeConditions(int userApplicationId, [FromBody] LoanDto dto)
        {
            return FromResultAsync(Mediator.Send(new LoanChangeConditionsCommand(userApplicationId, dto)));
        }

        [HttpGet("{userApplicationId}/to-decision")]
        public Task<IActionResult> ToDecision(int userApplicationId)
        {
            return FromResultAsync(Mediator.Send(new LoanToDecisionCommand(userApplicationId)));
        }

        /// <summary>
        /// Approve and reject share LoanMakeDecisionCommand, and only the boolean differs: true
        /// here, false in RejectBenefit.
        /// </summary>
        [HttpGet("{userApplicationId}/approve")]
        public Task<IActionResult> ApproveBenefit(int userApplicationId)
        {
            return FromResultAsync(Mediator.Send(new LoanMakeDecisionCommand(userApplicationId, true)));
        }

        [HttpGet("{userApplicationId}/start")]
        public Task<IActionResult> StartBenefit(int userApplicationId)
        {
            return FromResultAsync(Mediator.Send(new LoanStartCommand(userApplicationId)));
        }

        [HttpGet("{userApplicationId}/reject")]
        public Task<IActionResult> RejectBenefit(int userApplicationId)
        {
            return FromResultAsync(Mediator.Send(new LoanMakeDecisionCommand(userApplicationId, false)));
        }

        /// <summary>
        /// The JSON body binds directly to the command, so the client sends the whole command and
        /// no route value is added.
        /// </summary>
        [HttpPut("pay")]
        public Task<IActionResult> RegisterPayment([FromBody] LoanPayInstallmentCommand command)
        {
            return FromResultAsync(Mediator.Send(command));
        }

        [HttpPost("group-action")]
        public Task<IActionResult> GroupActionForSelected([FromBody] LoanGroupActionCommand command)
        {
            return FromResultAsync(Mediator.Send(command));
        }

        /// <summary>
        /// DataSourceLoadOptions is bound from the query string and carries the DevExtreme grid's
        /// paging, sorting and filtering options into the list query.
        /// </summary>
        [HttpGet]
        public Task<IActionResult> GetSettlementsListView([FromQuery] DataSourceLoadOptions loadOptions)
        {
            return FromResultAsync(Mediator.Send(new LoanListReportViewQuery(loadOptions)));
        }

        /// <summary>
        /// The only synchronous action: it calls the repository directly and returns through
        /// FromResult, not FromResultAsync.
        /// </summary>
        [HttpGet("{userApplicationId}/installments")]
        public IActionResult GetInstallments(int userApplicationId)
        {
            return FromResult(_loanRepository.GetInstallmentsView(userApplicationId));
        }

        [HttpGet("create-validation/{potentialOwnerId}")]
        public Task<IActionResult> CreateValidation(string potentialOwnerId)
        {
            return FromResultAsync(Mediator.Send(new LoanCreateValidationQuery(potentialOwnerId)));
        }
    }
}
