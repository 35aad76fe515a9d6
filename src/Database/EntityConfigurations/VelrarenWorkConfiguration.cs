using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using VELRAREN.Models;

namespace VELRAREN.Database.EntityConfigurations
{
    internal class VelrarenWorkConfiguration : IEntityTypeConfiguration<VelrarenWork>
    {
        public void Configure(EntityTypeBuilder<VelrarenWork> builder)
        {
            builder.ToTable("VelrarenWorks");
            builder.HasKey(m => m.Id);
            builder.Property(x => x.VelrarenId).IsRequired();
            // Per-project price and count stored apart from the catalog Work's price.
            builder.Property(x => x.PriceEdit).IsRequired();
            builder.Property(x => x.CountEdit).IsRequired();
            // Same foundation relationship as VelrarenConfiguration's VelrarenWorks mapping, declared here
            // without navigation or key, so EF must merge both.
            builder.HasOne(x => x.Velraren);
            builder.HasOne(x => x.Work);
        }
    }
}
