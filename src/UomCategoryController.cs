/*
 * Exposes versioned HTTP endpoints that list, fetch, check, create, update and bulk-delete
 * category records by handing each request to IUomCategoryService. Every action runs its work
 * through the base class's ExecuteFunction, whose callback receives the calling user and an
 * optional application id. The application id falls back to the user's own ApplicationId in every
 * call. Update is the only action that reads before it writes.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using GALREVAN.Framework.ApiUtils.Consts;
using GALREVAN.Framework.ApiUtils.Controllers;
using GALREVAN.Framework.ApiUtils.Filters;
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.Framework.ApiUtils.Utils;
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Common;
using GALREVAN.PIM.Business;
using GALREVAN.PIM.Business.Models;
using GALREVAN.PIM.Models;
using System.Text.Json;

namespace GALREVAN.PIM.Apis.Controllers;

/// <summary>
/// Both route templates map to the same actions, so each endpoint answers with or without the
/// "api/" prefix.
/// </summary>
[ApiVersion("1.0")]
[Route("v{api-version:apiVersion}/uom-category")]
[Route("api/v{api-version:apiVersion}/uom-category")]
[ApiController]
public class UomCategoryController : ApiControllerBase
{
    /// <summary>
    /// The controller's only state is this service, set once by dependency injection; each action
    /// just delegates to it.
    /// </summary>
    private readonly IUomCategoryService _uomCategoryService;

    public UomCategoryController(
        IUomCategoryService uomCategoryService,
        IHttpRequestHelper httpRequestHelper,
        ILogger<UomCategoryController> logger) : base(httpRequestHelper, logger)
    {
        _uomCategoryService = uomCategoryService;
    }

    [HttpGet]
    [ProducesResponseType(typeof(ResponsePagination<UomCategoryResponseModel>), StatusCodes.Status200OK)]
    public async Task<IActionResult> GetAll(
        [FromQuery] int page = 1,
        [FromQuery] int size = 20,
        [FromQuery] string sort = "",
        [FromQuery] string filter = "{}",
        [FromQuery] bool getDetails = false)
        => await ExecuteFunction(async (user, applicationId) =>
        {
            // The default filter "{}" deserializes to an empty query model. Paging and sort values
            // from the query string then overwrite the model's own, so page=2&size=20 always asks
            // for the second block of 20 rows.
            var query = JsonSerializer.Deserialize<UomCategoryQueryModel>(filter);
            query.PageSize = size;
            query.CurrentPage = page;
            query.Sort = sort;

            // An explicit applicationId takes precedence; only when it is null does the user's
            // ApplicationId scope the query.
            return await _uomCategoryService.GetAllAsync(applicationId ?? user.ApplicationId, query, getDetails);
        });

    [HttpGet("{id}")]
    [ProducesResponseType(typeof(ResponseObject<UomCategoryResponseModel>), StatusCodes.Status200OK)]
    public async Task<IActionResult> Get(
        Guid id,
        [FromQuery] bool getDetails = false)
        => await ExecuteFunction(async (user, applicationId) =>
            await _uomCategoryService.FindAsync(applicationId ?? user.ApplicationId, id, getDetails));

    /// <summary>
    /// getDetails has no attribute, but ApiController binding infers a simple-type parameter not in
    /// the route as a query value.
    /// </summary>
    [HttpGet("by-code/{code}")]
    [ProducesResponseType(typeof(ResponseObject<UomCategoryResponseModel>), StatusCodes.Status200OK)]
    public async Task<IActionResult> GetByCode(string code, bool getDetails = false)
        => await ExecuteFunction(async (user, applicationId) =>
            await _uomCategoryService.FindByCodeAsync(applicationId ?? user.ApplicationId, code, getDetails));

    /// <summary>
    /// The service's answer becomes the response payload, declared as a bool.
    /// </summary>
    [HttpGet("check-code-exist")]
    [ProducesResponseType(typeof(ResponseObject<bool>), StatusCodes.Status200OK)]
    public async Task<IActionResult> CheckCodeExist(string code)
        => await ExecuteFunction(async (user, applicationId) =>
            await _uomCategoryService.CheckCodeExistAsync(applicationId ?? user.ApplicationId, code));

    [HttpPost]
    [ProducesResponseType(typeof(ResponseObject<UomCategoryResponseModel>), StatusCodes.Status200OK)]
    public async Task<IActionResult> Create([FromBody] UomCategoryRequestModel uomCategoryRequestModel)
        => await ExecuteFunction(async (user, applicationId) =>
            await _uomCategoryService.SaveAsync(applicationId ?? user.ApplicationId, uomCategoryRequestModel, user.UserId));

    [HttpPut("{id}")]
    [ProducesResponseType(typeof(ResponseObject<UomCategoryResponseModel>), StatusCodes.Status200OK)]
    public async Task<IActionResult> Update(Guid id, [FromBody] UomCategoryRequestModel uomCategoryRequestModel)
        => await ExecuteFunction(async (user, applicationId) =>
        {
            // The current record is loaded without details and passed to UpdateAsync along with
            // the request body. An unknown id throws an ArgumentException before any update is
            // attempted.
            var currentUomCategory = await _uomCategoryService.FindAsync(applicationId ?? user.ApplicationId, id, false);
            if (currentUomCategory is null)
            {
                throw new ArgumentException("UomCategory Not Found");
            }

            return await _uomCategoryService.UpdateAsync(applicationId ?? user.ApplicationId,
                currentUomCategory,
                uomCategoryRequestModel,
                user.UserId);
        });

    /// <summary>
    /// Deletion uses POST so the id array can travel in the body, with deleteDetails passed
    /// unchanged to the service.
    /// </summary>
    [HttpPost("delete/many")]
    [ProducesResponseType(typeof(ResponseObject<List<UomCategoryResponseModel>>), StatusCodes.Status200OK)]
    public async Task<IActionResult> DeleteMany([FromBody] Guid[] deleteIds, [FromQuery] bool deleteDetails = false)
        => await ExecuteFunction(async (user, applicationId) =>
            await _uomCategoryService.DeleteManyAsync(applicationId ?? user.ApplicationId, deleteIds, deleteDetails));
}
