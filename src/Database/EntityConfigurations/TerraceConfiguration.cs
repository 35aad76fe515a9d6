/*
 * Maps Terrace to the Terraces table and links it to its owning Velraren and to its PointTerrace
 * rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using VELRAREN.Models;

namespace VELRAREN.Database.EntityConfigurations
{
    internal class TerraceConfiguration : IEntityTypeConfiguration<Terrace>
    {
        public void Configure(EntityTypeBuilder<Terrace> builder)
        {
            builder.ToTable("Terraces");
            builder.HasKey(m => m.Id);
            builder.HasOne(x => x.Velraren).WithMany(x => x.Terraces);
            // Deleting a terrace also deletes its PointTerrace rows, and that delete rule is set
            // only here, not in PointTerraceConfiguration.
            builder.HasMany(x => x.PointsTerrace).WithOne(x => x.Terrace)
                .HasForeignKey(x => x.TerraceId).OnDelete(DeleteBehavior.Cascade);
        }
    }
}
