/*
 * Maps Velraren and sets what happens to its dependents when it is deleted: terraces stay with a
 * cleared owner, the customer and its points are deleted with it, and works and materials keep
 * EF's default rule for their key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using VELRAREN.Models;

namespace VELRAREN.Database.EntityConfigurations;

internal class VelrarenConfiguration : IEntityTypeConfiguration<Velraren>
{
    public void Configure(EntityTypeBuilder<Velraren> builder)
    {
        builder.ToTable("Velraren");
        builder
            .HasKey(m => m.Id);
        // SetNull clears Terrace.VelrarenId instead of deleting the terrace when its foundation is
        // removed.
        builder.HasMany(m => m.Terraces)
            .WithOne(x => x.Velraren)
            .HasForeignKey(x => x.VelrarenId)
            .OnDelete(DeleteBehavior.SetNull);
        builder.HasOne(x => x.Customer)
            .WithOne(x => x.Velraren)
            .OnDelete(DeleteBehavior.Cascade);
        builder.HasMany(x => x.PointsVelraren)
            .WithOne(x => x.Velraren)
            .HasForeignKey(x => x.VelrarenId)
            .OnDelete(DeleteBehavior.Cascade);
        // No OnDelete is given for works or materials, so EF's convention for the required
        // VelrarenId decides their delete rule.
        builder.HasMany(x => x.VelrarenWorks)
            .WithOne(x => x.Velraren)
            .HasForeignKey(x => x.VelrarenId);
        builder.HasMany(x => x.VelrarenMaterials)
            .WithOne(x => x.Velraren)
            .HasForeignKey(x => x.VelrarenId);
    }
}
