/*
 * Registers the controllers, API versioning, a SQLite-backed context and the scoped services,
 * creates the database at startup, then serves mapped controllers.
 */
using GALREVAN.Framework.ApiUtils.Utils;
using GALREVAN.PIM.Business;
using GALREVAN.PIM.Models;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllers();
builder.Services.AddApiVersioning();
builder.Services.AddSqlite<PimDbContext>("Data Source=pim.db");
builder.Services.AddScoped<IHttpRequestHelper, HttpRequestHelper>();
builder.Services.AddScoped<IUomCategoryService, UomCategoryService>();

var app = builder.Build();
using var scope = app.Services.CreateScope();
// EnsureCreated builds the tables only when the database is missing, so it does not alter the
// schema of an existing pim.db.
scope.ServiceProvider.GetRequiredService<PimDbContext>().Database.EnsureCreated();

app.MapControllers();
app.Run();
