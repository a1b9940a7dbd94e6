/*
 * Lets company-detail administrators read and update the password rules of their company. The
 * rules come from the security repository, while PasswordGenerationType is stored on the company
 * row, so both endpoints combine the two. The update writes both in one CompleteAsync call.
 */
using System.Threading.Tasks;
using Application.Abstractions;
using Application.Core;
using Application.Core.Authorization;
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Application.Controllers.Resources;

namespace Presentation.Controllers
{
    [Authorize(Policy = AuthRoles.CanAdministrationCompanyDetailEdit)]
    [Route("api/[controller]")]
    public class SecurityController : CoreController
    {
        private readonly IAppDbContext _context;
        private readonly ISecurityRepository _securityRepository;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IMapper _mapper;

        public SecurityController(IAppDbContext context,
            ISecurityRepository securityRepository, IUnitOfWork unitOfWork, IMapper mapper)
        {
            _context = context;
            _securityRepository = securityRepository;
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        [HttpGet]
        public async Task<IActionResult> FindByCompanyId()
        {
            var path = await _securityRepository.GetPasswordConfigAsync(GuidCompanyId);
            var result = _mapper.Map<PasswordConfigResource>(path);
            var company = await _context.Companies.FindAsync(GuidCompanyId);

            // The company is loaded after the config has been mapped; if the company is missing,
            // the mapped result is discarded and 404 is returned.
            if (company == null)
                return NotFound();

            result.PasswordGenerationType = company.PasswordGenerationType;
            
            return Ok(result);
        }

        [HttpPut("config")]
        public async Task<IActionResult> UpdatePasswordConfig([FromBody] PasswordConfigResource model)
        {
            var company = await _context.Companies.FindAsync(GuidCompanyId);
            
            if (company == null)
                return NotFound();

            // The company change and the config edit mapped below are both saved by the single
            // CompleteAsync, so that call must stay after both edits.
            company.PasswordGenerationType = model.PasswordGenerationType;
            
            var path = await _securityRepository.GetPasswordConfigAsync(GuidCompanyId);
            
            _mapper.Map(model, path);

            await _unitOfWork.CompleteAsync();
            // The response is mapped back from the updated config object.
            return Ok(_mapper.Map<PasswordConfigResource>(path));
        }
    }
}
