/*
 * Serves the calling company's translation entries over HTTP: it reads them, creates, edits and
 * deletes them, and starts a background validation job for them. Reads go straight through the
 * translation repository. Writes stage changes on the repository or on tracked entities, commit
 * them with the unit of work, and only then broadcast the change through the hub. Blank language
 * fields on a write can be filled by machine translation, but only for languages the company has
 * switched on. The company is always taken from the caller's claims and never from the request
 * body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Application.Abstractions;
using Application.Controllers.Resources;
using Application.Core;
using Application.Core.Authorization;
using Application.Core.Helpers;
using Application.Core.Repositories.Job;
using Application.Signalr;
using AutoMapper;
using Domain;
using Domain.Translations;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers
{
    /// <summary>
    /// Every action needs an authenticated user; write and validation actions also require an
    /// administration policy.
    /// </summary>
    [Authorize]
    [Route("api/[controller]")]
    public class TranslationController : CoreController
    {
        /// <summary>
        /// Used for lookups, machine translation and staging adds and removals; nothing is saved
        /// until the unit of work completes.
        /// </summary>
        private readonly ITranslateRepository _translate;
        private readonly IAppHubService _hub;
        private readonly ICompanyRepository _companyRepository;
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        private readonly IJobManager _jobManager;

        public TranslationController(ITranslateRepository eDictionaryRepository, IAppHubService hub, ICompanyRepository companyRepository, IMapper mapper, IUnitOfWork unitOfWork, IJobManager jobManager)
        {
            _translate = eDictionaryRepository;
            _hub = hub;
            _companyRepository = companyRepository;
            _mapper = mapper;
            _unitOfWork = unitOfWork;
            _jobManager = jobManager;
        }

        /// <summary>
        /// Returns only key/value pairs for one language; the administration claim is passed on to
        /// the repository so that it can widen what is returned.
        /// </summary>
        [HttpGet("{language}")]
        [Authorize]
        public async Task<IActionResult> GetTranslations(string language)
        {
            var companyId = GuidCompanyId;
            var hasAdmin = HasAdministrationClaim();
            // When the language is null, Polish ("pl") is used.
            language = language ?? "pl";
            var translations = await _translate.GetTranslationsByLanguage(companyId, language, hasAdmin);
            var translate = translations.Select(c => new
            {
                c.Key,
                c.Value
            });
            return Ok(translate);
        }

        [HttpGet]
        [Authorize]
        public async Task<IActionResult> GetAll()
        {
            // A missing or whitespace company claim gives 401 before any Guid parsing; the
            // administration claim only changes the flag passed to the repository, and mapped
            // results are sorted by Key.
            var companyId = GetCompanyIdFromClaims();
            if (string.IsNullOrWhiteSpace(companyId))
                return Unauthorized();
            var companyGuid = new Guid(companyId);
            if (HasAdministrationClaim())
            {
                var resultAdmin = await _translate.GetTranslations(companyGuid, true);
                return Ok(_mapper.Map<List<Translation>, List<TranslationResource>>(resultAdmin).OrderBy(c => c.Key));
            }
            var result = await _translate.GetTranslations(companyGuid, false);
            return Ok(_mapper.Map<List<Translation>, List<TranslationResource>>(result).OrderBy(c => c.Key));
        }



        /// <summary>
        /// Edits an entry, or copies it for the caller's company when it belongs to another company
        /// and Force is off.
        /// </summary>
        [HttpPut("{id}")]
        [Authorize(Policy = AuthRoles.CanAdministrationTranslation)]
        public async Task<IActionResult> Update(int id, [FromBody] TranslationResource model)
        {
            if (!ModelState.IsValid)
                return BadRequest(ModelState.GetMessage());

            if (string.IsNullOrWhiteSpace(model.Key))
                return BadRequest("Key cannot be null");

            var companyId = GetCompanyIdFromClaims();
            var company = await _companyRepository.FindByIdAsync(companyId);

            var translation = await _translate.FindById(id);
            if (translation == null)
                return NotFound();
            // Without Force, an entry owned by another company is not changed; the request becomes
            // a new entry for the caller through Create. With Force, the entry is edited in place
            // whoever owns it.
            if (!model.Force && translation.CompanyId != new Guid(companyId))
            {
                return await Create(model);
            }

            translation.Key = model.Key;
            // The upper-cased key is stored as NormalizedKey, so it follows every key change.
            translation.NormalizedKey = model.Key.ToUpper();
            // For each language, a non-blank value from the request wins. A blank value is
            // machine-translated from FromLanguage if the company enables that language, and
            // otherwise set to null. For example, blank Polish with CanTranslatePl false clears
            // Polish. Ukrainian uses the code "uk".
            translation.Polish = string.IsNullOrWhiteSpace(model.Polish) ? (company.CanTranslatePl ? await _translate.TranslateAsync(model.Key, model.FromLanguage, "pl") : null) : model.Polish;
            translation.English = string.IsNullOrWhiteSpace(model.English) ? (company.CanTranslateEn ? await _translate.TranslateAsync(model.Key, model.FromLanguage, "en") : null) : model.English;
            translation.Russian = string.IsNullOrWhiteSpace(model.Russian) ? (company.CanTranslateRu ? await _translate.TranslateAsync(model.Key, model.FromLanguage, "ru") : null) : model.Russian;
            translation.Deutsch = string.IsNullOrWhiteSpace(model.Deutsch) ? (company.CanTranslateDe ? await _translate.TranslateAsync(model.Key, model.FromLanguage, "de") : null) : model.Deutsch;
            translation.Ukrainian = string.IsNullOrWhiteSpace(model.Ukrainian) ? (company.CanTranslateUa ? await _translate.TranslateAsync(model.Key, model.FromLanguage, "uk") : null) : model.Ukrainian;
            // Saving before the hub call means clients are only notified of stored changes.
            await _unitOfWork.CompleteAsync();
            await _hub.TranslationUpdate(translation, companyId);
            return Ok(_mapper.Map<Translation, TranslationResource>(translation));
        }

        /// <summary>
        /// Only the owning company may delete an entry; others get 403 even when the id exists.
        /// </summary>
        [HttpDelete("{id}")]
        [Authorize(Policy = AuthRoles.CanAdministrationTranslation)]
        public async Task<IActionResult> Remove(int id)
        {
            var companyId = GetCompanyIdFromClaims();
            var tr = await _translate.FindById(id);
            if (tr == null)
                return NotFound();
            if (tr.CompanyId != new Guid(companyId))
                return Forbid();
            _translate.Remove(tr);
            await _unitOfWork.CompleteAsync();
            await _hub.TranslationDelete(id, companyId);
            return NoContent();
        }

        /// <summary>
        /// Builds a new entry owned by the caller's company and fills in missing languages.
        /// </summary>
        [HttpPost]
        [Authorize(Policy = AuthRoles.CanAdministrationTranslation)]
        public async Task<IActionResult> Create([FromBody] TranslationResource model)
        {
            if (!ModelState.IsValid)
                return BadRequest(ModelState.GetMessage());

            if (string.IsNullOrWhiteSpace(model.Key))
                return Forbid();

            var companyId = GetCompanyIdFromClaims();
            var company = await _companyRepository.FindByIdAsync(companyId);
            var tr = _mapper.Map<TranslationResource, Translation>(model);
            tr.CompanyId = company.Id;

            // The lookup is by key alone, with no company filter. If any entry has this key, its
            // five language values replace those mapped from the request.
            var existing = await _translate.FindByKey(model.Key);
            if (existing != null)
            {
                tr.Polish = existing.Polish;
                tr.Russian = existing.Russian;
                tr.Deutsch = existing.Deutsch;
                tr.Ukrainian = existing.Ukrainian;
                tr.English = existing.English;
            }

            // Unlike Update, a blank language whose translation is disabled keeps its current
            // value instead of being set to null.
            tr.Polish = string.IsNullOrWhiteSpace(tr.Polish) ? (company.CanTranslatePl ? await _translate.TranslateAsync(tr.Key, model.FromLanguage, "pl") : tr.Polish) : tr.Polish;
            tr.English = string.IsNullOrWhiteSpace(tr.English) ? (company.CanTranslateEn ? await _translate.TranslateAsync(tr.Key, model.FromLanguage, "en") : tr.English) : tr.English;
            tr.Russian = string.IsNullOrWhiteSpace(tr.Russian) ? (company.CanTranslateRu ? await _translate.TranslateAsync(tr.Key, model.FromLanguage, "ru") : tr.Russian) : tr.Russian;
            tr.Deutsch = string.IsNullOrWhiteSpace(tr.Deutsch) ? (company.CanTranslateDe ? await _translate.TranslateAsync(tr.Key, model.FromLanguage, "de") : tr.Deutsch) : tr.Deutsch;
            tr.Ukrainian = string.IsNullOrWhiteSpace(tr.Ukrainian) ? (company.CanTranslateUa ? await _translate.TranslateAsync(tr.Key, model.FromLanguage, "uk") : tr.Ukrainian) : tr.Ukrainian;
            // Create only stages the entity; CompleteAsync saves it, and only then is
            // TranslationAdd broadcast with the saved entry.
            await _translate.Create(tr);
            await _unitOfWork.CompleteAsync();
            await _hub.TranslationAdd(tr, companyId);
            return Ok(_mapper.Map<Translation, TranslationResource>(tr));
        }

        [HttpPost("validate")]
        [Authorize(Policy = AuthRoles.CanAdministration)]
        public IActionResult ValidateTranslations()
        {
            // Queues the job for the caller's company and returns at once; the response says
            // results arrive over SignalR rather than in this reply.
            _jobManager.EnqueueTranslationValidation(GuidCompanyId);
            return Ok(new { message = "Translation validation started. Results will be sent via SignalR." });
        }

        [HttpGet("validate/status")]
        [Authorize(Policy = AuthRoles.CanAdministration)]
        public IActionResult GetValidationStatus()
        {
            // Lets clients poll whether a validation job is still running for their company.
            var isRunning = _jobManager.IsTranslationValidationRunning(GuidCompanyId);
            return Ok(new { isRunning });
        }
    }
}
