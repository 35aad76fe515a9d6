/*
 * Maps PointVelraren to the PointsVelraren table as a required POINT-typed Vertex owned by one
 * Velraren through the required VelrarenId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using VELRAREN.Models;

namespace VELRAREN.Database.EntityConfigurations;

internal class PointVelrarenConfiguration : IEntityTypeConfiguration<PointVelraren>
{
    public void Configure(EntityTypeBuilder<PointVelraren> builder)
    {
        builder.ToTable("PointsVelraren");
        builder.HasKey(m => m.Id);
        // Like PointsTerrace, this column needs the NetTopologySuite spatial support that
        // FoundationCalculatorDB enables.
        builder.Property(x => x.Vertex).HasColumnType("POINT");
        builder.Property(x => x.VelrarenId).IsRequired();
        builder.Property(x => x.Vertex).IsRequired();
        // Foreign key and cascade delete come from VelrarenConfiguration, which maps the same
        // relationship.
        builder.HasOne(x => x.Velraren).WithMany(x => x.PointsVelraren);
    }
}
