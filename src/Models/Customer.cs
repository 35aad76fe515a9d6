/*
 * Customer entity that UpdateFields fills from a CustomerDto form model, turning its combined text
 * fields into separate typed columns. UpdateFields overwrites every stored field, including Id and
 * Velraren, with the DTO's values.
 */
using VELRAREN.ModelsDto.Dto;

namespace VELRAREN.Models;

/// <summary>
/// Persisted customer. The optional Velraren is the customer's slab project.
/// </summary>
public class Customer
{
    public int Id { get; set; }
    public string SecondName { get; set; }
    public string FirstName { get; set; }
    public string Patronymic { get; set; }
    public string NumberPhone { get; set; }
    public int SeriesPassport { get; set; }
    public int NumberPassport { get; set; }
    public string AddressRegistration { get; set; }
    public string AddressProperty { get; set; }
    public DateTime DateStart { get; set; }
    public DateTime DateEnd { get; set; }
    public int PrepaidExpense { get; set; }
    public string? OtherData { get; set; }
    
    public Velraren? Velraren { get; set; }

    public void UpdateFields(CustomerDto customerDto)
    {
        // Name must hold at least three space-separated parts: "A B C" gives SecondName A,
        // FirstName B, Patronymic C. Parts beyond three are dropped, and fewer parts throw
        // IndexOutOfRangeException.
        var split = customerDto.Name.Split(' ');
        var serNumPassport = customerDto.Passport.Split(' ');
        Id = customerDto.Id;
        SecondName = split[0];
        FirstName = split[1];
        Patronymic = split[2];
        NumberPhone = customerDto.NumberPhone;
        // Passport text such as "1234 567890" yields series 1234 and number 567890; a non-numeric
        // part makes int.Parse throw FormatException.
        SeriesPassport = int.Parse(serNumPassport[0]);
        NumberPassport = int.Parse(serNumPassport[1]);
        AddressRegistration = customerDto.AddressRegistration;
        AddressProperty = customerDto.AddressProperty;
        // DateTime drops the offset and keeps the clock time as shown.
        DateStart = customerDto.DateStart.DateTime;
        DateEnd = customerDto.DateEnd.DateTime;
        // PrepaidExpense must be integer text, so "1500" stores 1500.
        PrepaidExpense = int.Parse(customerDto.PrepaidExpense);
        OtherData = customerDto.OtherData;
        Velraren = customerDto.Velraren;
    }
}
