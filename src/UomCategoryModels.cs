/*
 * Holds the list filter and paging input, the writable code and name fields, and a response that
 * adds identity and audit ids.
 */
namespace GALREVAN.PIM.Business.Models;

public class UomCategoryQueryModel
{
    public int PageSize { get; set; }
    /// <summary>
    /// One-based: the service skips (CurrentPage - 1) * PageSize rows.
    /// </summary>
    public int CurrentPage { get; set; }
    public string Sort { get; set; }
    public string Name { get; set; }
}

public class UomCategoryRequestModel
{
    public string Code { get; set; }
    public string Name { get; set; }
}

public class UomCategoryResponseModel : UomCategoryRequestModel
{
    public Guid Id { get; set; }
    public Guid CreatedBy { get; set; }
    public Guid? UpdatedBy { get; set; }
}
