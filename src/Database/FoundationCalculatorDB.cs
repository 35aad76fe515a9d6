/*
 * EF Core context for a MariaDB database: it exposes one DbSet per entity, reads its connection
 * string from appsettings.json, logs to the console and builds its model from the
 * EntityConfigurations classes. Every option is set in OnConfiguring rather than passed in.
 */
using System;
using System.Linq;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore;
using Pomelo.EntityFrameworkCore.MySql.NetTopologySuite;
using Pomelo.EntityFrameworkCore.MySql;
using Pomelo.EntityFrameworkCore.MySql.Storage;
using VELRAREN.Database.EntityConfigurations;
using VELRAREN.Models;
using Microsoft.Extensions.Configuration;

namespace VELRAREN.Database;

public class FoundationCalculatorDB : DbContext
{
    public DbSet<Velraren> Ushps { get; set; }
    public DbSet<Terrace> Terraces { get; set; }
    public DbSet<Customer> Customers { get; set; }
    public DbSet<Material> Materials { get; set; }
    public DbSet<Work> Works { get; set; }
    public DbSet<Unit> Units { get; set; }
    public DbSet<GeneralEstimate> GeneralEstimates { get; set; }
    public DbSet<PointTerrace> PointTerraces { get; set; }
    public DbSet<PointVelraren> PointUshps { get; set; }
    public DbSet<VelrarenMaterial> VelrarenMaterials { get; set; }
    public DbSet<VelrarenWork> VelrarenWorks { get; set; }

    /// <summary>
    /// This is read again on each access, so appsettings.json must be present, and a missing
    /// DefaultConnection entry yields null.
    /// </summary>
    private string ConnectionString => new ConfigurationBuilder()
        .AddJsonFile("appsettings.json").Build().GetConnectionString("DefaultConnection");
    
    
    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // The server version is fixed here, so Pomelo does not ask the server for it, and
        // UseNetTopologySuite enables the POINT columns of the two point tables.
        optionsBuilder.UseMySql(ConnectionString, new MariaDbServerVersion(new Version(10, 6, 15)),
            options => options.UseNetTopologySuite());
        optionsBuilder.UseLoggerFactory(MyLoggerFactory);
    }
    
    /// <summary>
    /// Static so every context instance shares one console logger factory instead of creating its
    /// own.
    /// </summary>
    public static readonly ILoggerFactory MyLoggerFactory = LoggerFactory.Create(builder => { builder.AddConsole(); });

    /// <summary>
    /// Stops tracking every entity, so later queries on this context build fresh instances from the
    /// database and SaveChanges ignores earlier unsaved edits.
    /// </summary>
    public void DetachAllEntities()
    {
        // The entries are copied to a list first so that states are not changed while the tracker
        // is being enumerated.
        var undetachedEntries = ChangeTracker.Entries()
            .Where(e => e.State != EntityState.Detached)
            .ToList();

        foreach (var entry in undetachedEntries)
            entry.State = EntityState.Detached;
    }

    /// <summary>
    /// Several relationships are declared from both ends in different classes, and EF merges each
    /// pair into one relationship, taking facets such as delete behaviour from whichever call sets
    /// them.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.ApplyConfiguration(new VelrarenConfiguration());
        modelBuilder.ApplyConfiguration(new CustomerConfiguration());
        modelBuilder.ApplyConfiguration(new TerraceConfiguration());
        modelBuilder.ApplyConfiguration(new MaterialConfiguration());
        modelBuilder.ApplyConfiguration(new WorkConfiguration());
        modelBuilder.ApplyConfiguration(new VelrarenWorkConfiguration());
        modelBuilder.ApplyConfiguration(new VelrarenMaterialConfiguration());
        modelBuilder.ApplyConfiguration(new UnitConfiguration());
        modelBuilder.ApplyConfiguration(new PointTerraceConfiguration());
        modelBuilder.ApplyConfiguration(new PointVelrarenConfiguration());
        modelBuilder.ApplyConfiguration(new GeneralEstimateConfiguration());
    }
}
