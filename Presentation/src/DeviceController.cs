/*
 * Registers or updates a push-notification device token for the signed-in user. The posted
 * platform, device id and token are combined with the caller's UserId and passed to the push token
 * service, and then the unit of work is completed.
 */
using Application.Abstractions;
using Application.CaApplication.PushTokens;
using Application.CaWebAPI.Resources;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Presentation.Controllers
{
    [Authorize]
    [Route("api/{controller}")]
    public class DeviceController : CoreController
    {
        private readonly IPushTokenService _pushTokenService;
        private readonly IUnitOfWork _unitOfWork;

        public DeviceController(IPushTokenService pushTokenService, IUnitOfWork unitOfWork)
        {
            _pushTokenService = pushTokenService;
            _unitOfWork = unitOfWork;
        }
        
        [HttpPost("register")]
        public async Task<IActionResult> RegisterDevice([FromBody] RegisterPushTokenDeviceRequest deviceRequest, CancellationToken ct)
        {
            // UserId comes from the authenticated caller and not from the body, so the device is
            // tied to whoever sends the request.
            var request = new RegisterPushTokenRequest(UserId, deviceRequest.Platform, deviceRequest.DeviceId, deviceRequest.Token);
            await _pushTokenService.RegisterOrUpdateAsync(request, ct);
            // This runs only after RegisterOrUpdateAsync returns; if that call throws,
            // CompleteAsync is skipped.
            await _unitOfWork.CompleteAsync(ct);
            return Ok();
        }
    }
}
