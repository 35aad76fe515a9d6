/*
 * Maps Customer to the Customers table, with a key generated on insert, length limits on the name
 * and phone columns, NOT NULL on every listed column, and a required one-to-one link to Velraren.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using VELRAREN.Models;

namespace VELRAREN.Database.EntityConfigurations;

internal class CustomerConfiguration : IEntityTypeConfiguration<Customer>
{
    public void Configure(EntityTypeBuilder<Customer> builder)
    {
        builder.ToTable("Customers");
        builder.HasKey(m => m.Id);
        // ValueGeneratedOnAdd lets EF or the database supply Id when a new customer is inserted,
        // so callers can leave it unset.
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
        builder.Property(x => x.SecondName).HasMaxLength(50).IsRequired();
        builder.Property(x => x.FirstName).HasMaxLength(50).IsRequired();
        builder.Property(x => x.Patronymic).HasMaxLength(50).IsRequired();
        builder.Property(x => x.NumberPhone).HasMaxLength(20).IsRequired();
        // Passport, address, date and prepaid columns are only marked required, so their column
        // types come from the property types by convention.
        builder.Property(x => x.SeriesPassport).IsRequired();
        builder.Property(x => x.NumberPassport).IsRequired();
        builder.Property(x => x.AddressRegistration).IsRequired();
        builder.Property(x => x.AddressProperty).IsRequired();
        builder.Property(x => x.DateStart).IsRequired();
        builder.Property(x => x.DateEnd).IsRequired();
        builder.Property(x => x.PrepaidExpense).IsRequired();
        // One-to-one with Velraren; the dependent side and cascade rule are set in VelrarenConfiguration.
        builder.HasOne(x => x.Velraren).WithOne(x => x.Customer).IsRequired();
    }
}
