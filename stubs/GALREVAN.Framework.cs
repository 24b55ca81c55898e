// Stand-in for the maker's GALREVAN.Framework packages and for sign-in.
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.Framework.ApiUtils.Utils;
using GALREVAN.Framework.Common;
using Microsoft.AspNetCore.Mvc;

namespace GALREVAN.Framework.Business { }
namespace GALREVAN.Framework.ApiUtils.Consts { }
namespace GALREVAN.Framework.ApiUtils.Filters { }

namespace GALREVAN.Framework.Common
{
    public record UserInfo(Guid UserId, Guid ApplicationId);
}

namespace GALREVAN.Framework.ApiUtils.Responses
{
    public record ResponseBase(string Message = null);
    public record ResponseObject<T>(T Data) : ResponseBase;
    public record ResponsePagination<T>(List<T> Data, int Page, int Size, int Total) : ResponseObject<List<T>>(Data);
}

namespace GALREVAN.Framework.ApiUtils.Utils
{
    public interface IHttpRequestHelper
    {
        UserInfo GetUser(HttpRequest request);
        Guid? GetApplicationId(HttpRequest request);
    }

    public class HttpRequestHelper : IHttpRequestHelper
    {
        public UserInfo GetUser(HttpRequest request)
        {
            Guid.TryParse(request.Headers["X-User-Id"], out var userId);
            Guid.TryParse(request.Headers["X-Application-Id"], out var applicationId);
            return new(userId, applicationId);
        }

        public Guid? GetApplicationId(HttpRequest request)
            => Guid.TryParse(request.Query["applicationId"], out var id) ? id : null;
    }
}

namespace GALREVAN.Framework.ApiUtils.Controllers
{
    public abstract class ApiControllerBase(IHttpRequestHelper httpRequestHelper, ILogger logger) : ControllerBase
    {
        protected async Task<IActionResult> ExecuteFunction<T>(Func<UserInfo, Guid?, Task<T>> function)
        {
            try
            {
                var result = await function(httpRequestHelper.GetUser(Request), httpRequestHelper.GetApplicationId(Request));
                return Ok(result as ResponseBase ?? new ResponseObject<T>(result));
            }
            catch (ArgumentException e)
            {
                logger.LogWarning(e.Message);
                return BadRequest(new ResponseBase(e.Message));
            }
        }
    }
}
