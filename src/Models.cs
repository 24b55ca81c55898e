/*
 * Adds an application key to the category response shape and stores those rows through EF Core.
 */
using GALREVAN.PIM.Business.Models;
using Microsoft.EntityFrameworkCore;

namespace GALREVAN.PIM.Models;

public class UomCategory : UomCategoryResponseModel
{
    public Guid ApplicationId { get; set; }
}

public class PimDbContext(DbContextOptions<PimDbContext> options) : DbContext(options)
{
    public DbSet<UomCategory> UomCategories { get; set; }
}
