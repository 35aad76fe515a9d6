/*
 * Turns a stored customer entity into the DTO the customer views edit: the split name and passport
 * fields become single strings, and the entity itself is kept in DbCustomer.
 */
using VELRAREN.ModelsDto.Dto;

namespace VELRAREN.Mappers.Customer;

public static class CustomerDtoMapper
{
    /// <summary>
    /// Joins the name and passport parts the way Customer.UpdateFields splits them; null gives null.
    /// </summary>
    public static CustomerDto? ToMap(Models.Customer? customer)
    {
        if (customer is null)
            return null;
        // Series 4510 and number 123456 give "4510 123456"; a null name part leaves an empty slot
        // between the spaces.
        return new CustomerDto
        {
            Id = customer.Id,
            Name = $"{customer.SecondName} {customer.FirstName} {customer.Patronymic}",
            NumberPhone = customer.NumberPhone,
            Passport = $"{customer.SeriesPassport} {customer.NumberPassport}",
            AddressRegistration = customer.AddressRegistration,
            AddressProperty = customer.AddressProperty,
            DateStart = customer.DateStart,
            DateEnd = customer.DateEnd,
            PrepaidExpense = customer.PrepaidExpense.ToString(),
            OtherData = customer.OtherData,
            Velraren = customer.Velraren,
            DbCustomer = customer
        };
    }
}
