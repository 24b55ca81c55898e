/*
 * Reads and writes categories through the injected EF Core context, and Query narrows each lookup,
 * listing and delete to one application id. Updates save an instance this context already tracks,
 * so the one passed in must come from this context, for example from FindAsync.
 */
using GALREVAN.Framework.ApiUtils.Responses;
using GALREVAN.PIM.Business.Models;
using GALREVAN.PIM.Models;
using Microsoft.EntityFrameworkCore;

namespace GALREVAN.PIM.Business;

public interface IUomCategoryService
{
    Task<ResponsePagination<UomCategoryResponseModel>> GetAllAsync(Guid applicationId, UomCategoryQueryModel query, bool getDetails);
    Task<UomCategoryResponseModel> FindAsync(Guid applicationId, Guid id, bool getDetails);
    Task<UomCategoryResponseModel> FindByCodeAsync(Guid applicationId, string code, bool getDetails);
    Task<bool> CheckCodeExistAsync(Guid applicationId, string code);
    Task<UomCategoryResponseModel> SaveAsync(Guid applicationId, UomCategoryRequestModel model, Guid userId);
    Task<UomCategoryResponseModel> UpdateAsync(Guid applicationId, UomCategoryResponseModel current, UomCategoryRequestModel model, Guid userId);
    Task<List<UomCategoryResponseModel>> DeleteManyAsync(Guid applicationId, Guid[] ids, bool deleteDetails);
}

public class UomCategoryService(PimDbContext context) : IUomCategoryService
{
    private IQueryable<UomCategory> Query(Guid applicationId)
        => context.UomCategories.Where(x => x.ApplicationId == applicationId);

    public async Task<ResponsePagination<UomCategoryResponseModel>> GetAllAsync(Guid applicationId, UomCategoryQueryModel query, bool getDetails)
    {
        // A null Name leaves the filter off; otherwise a row matches when its name contains that
        // text.
        var rows = Query(applicationId).Where(x => query.Name == null || x.Name.Contains(query.Name));
        if (!string.IsNullOrEmpty(query.Sort))
        {
            // Sort names a property that EF Core resolves when it runs the query, always
            // ascending; when Sort is empty no ordering is applied.
            rows = rows.OrderBy(x => EF.Property<object>(x, query.Sort));
        }

        // CurrentPage 3 with PageSize 10 skips 20 rows and takes 10; the total counts every
        // filtered row, not just the page.
        return new(await rows.Skip((query.CurrentPage - 1) * query.PageSize).Take(query.PageSize).ToListAsync<UomCategoryResponseModel>(), query.CurrentPage, query.PageSize, await rows.CountAsync());
    }

    public async Task<UomCategoryResponseModel> FindAsync(Guid applicationId, Guid id, bool getDetails)
        => await Query(applicationId).FirstOrDefaultAsync(x => x.Id == id);

    public async Task<UomCategoryResponseModel> FindByCodeAsync(Guid applicationId, string code, bool getDetails)
        => await Query(applicationId).FirstOrDefaultAsync(x => x.Code == code);

    public Task<bool> CheckCodeExistAsync(Guid applicationId, string code)
        => Query(applicationId).AnyAsync(x => x.Code == code);

    public async Task<UomCategoryResponseModel> SaveAsync(Guid applicationId, UomCategoryRequestModel model, Guid userId)
    {
        // Id is left empty so EF Core generates the Guid key on Add; UpdatedBy stays null until an
        // update.
        var entity = new UomCategory { ApplicationId = applicationId, Code = model.Code, Name = model.Name, CreatedBy = userId };
        context.Add(entity);
        await context.SaveChangesAsync();
        return entity;
    }

    public async Task<UomCategoryResponseModel> UpdateAsync(Guid applicationId, UomCategoryResponseModel current, UomCategoryRequestModel model, Guid userId)
    {
        // These values reach the database only if current is tracked by this context.
        current.Code = model.Code;
        current.Name = model.Name;
        current.UpdatedBy = userId;
        await context.SaveChangesAsync();
        return current;
    }

    public async Task<List<UomCategoryResponseModel>> DeleteManyAsync(Guid applicationId, Guid[] ids, bool deleteDetails)
    {
        // Ids that are missing or belong to another application are skipped, so the returned list
        // holds only the rows removed.
        var entities = await Query(applicationId).Where(x => ids.Contains(x.Id)).ToListAsync<UomCategoryResponseModel>();
        context.RemoveRange(entities);
        await context.SaveChangesAsync();
        return entities;
    }
}
