/*
 * Maps PointTerrace to the PointsTerrace table as a required spatial Vertex that belongs to one
 * Terrace through the required TerraceId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using VELRAREN.Models;

namespace VELRAREN.Database.EntityConfigurations;

internal class PointTerraceConfiguration : IEntityTypeConfiguration<PointTerrace>
{
    public void Configure(EntityTypeBuilder<PointTerrace> builder)
    {
        builder.ToTable("PointsTerrace");
        builder.HasKey(m => m.Id);
        // POINT is a MariaDB spatial column type, and storing it relies on the NetTopologySuite
        // option set in FoundationCalculatorDB.OnConfiguring.
        builder.Property(x => x.Vertex).HasColumnType("POINT");
        builder.Property(x => x.TerraceId).IsRequired();
        builder.Property(x => x.Vertex).IsRequired();
        // TerraceConfiguration maps this same relationship and adds the cascade delete.
        builder.HasOne(x => x.Terrace).WithMany(x => x.PointsTerrace).HasForeignKey(x => x.TerraceId);
    }
}
