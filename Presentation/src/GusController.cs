/*
 * Looks up a contractor by NIP through IGusService for anonymous callers and returns it mapped to
 * WizardInitialDataDto. Found contractors are kept in the in-process memory cache for a short
 * sliding window, so repeated lookups of the same NIP within that window skip the service call.
 */
using Microsoft.AspNetCore.Authorization;
using Application.Core.Helpers;
using Application.Core.Solid.WizardEntities;
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using System;
using System.Threading.Tasks;

namespace Presentation.Controllers
{
    [AllowAnonymous]
    [Route("api/[controller]")]
    public class GusController : CoreController
    {
        private readonly IMemoryCache _memoryCache;
        private readonly IGusService _gusService;
        private readonly IMapper _mapper;
        /// <summary>
        /// Prefix for per-NIP cache keys; because the cache is shared in-process, the prefix keeps
        /// these entries apart from other users of IMemoryCache.
        /// </summary>
        private static string GusContractorCacheKey => "_ContractorGus";

        public GusController(
            IMemoryCache memoryCache,
            IGusService gusService,
            IMapper mapper)
        {
            _memoryCache = memoryCache;
            _gusService = gusService;
            _mapper = mapper;
        }

        [HttpGet,Route("contractor")]
        public async Task<IActionResult> GetEmailQueue([FromQuery] string nip)
        {
            if(string.IsNullOrWhiteSpace(nip))
                return BadRequest("Invalid NIP.");

            // The raw query value is appended as-is, so "123" gives "_ContractorGus123", and "
            // 123" would be a separate key.
            var cacheKey = GusContractorCacheKey + nip;
            if(!_memoryCache.TryGetValue(cacheKey, out GusContractor contractor))
            {
                contractor = await _gusService.GetContractorByNip(nip);
                // A miss is not cached, so every lookup of an unknown NIP calls the service again.
                if(contractor == null)
                    return NotFound("Contractor not found.");

                // Keep in cache for this time, reset time if accessed.
                var cacheEntryOptions = new MemoryCacheEntryOptions()
                    .SetSlidingExpiration(TimeSpan.FromSeconds(20));

                _memoryCache.Set(cacheKey, contractor, cacheEntryOptions);
            }

            var data = _mapper.Map<GusContractor, WizardInitialDataDto>(contractor);
            // Nip is copied from the request after mapping, so the response echoes exactly the
            // value the caller sent.
            data.Nip = nip;
            return Ok(data);
        }
    }
}
