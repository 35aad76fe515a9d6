using VELRAREN.Database;
using VELRAREN.ModelsDto.Dto;
using VELRAREN.ViewModels;
using Xunit;

namespace VELRAREN.Tests;

/// <summary>
/// Makes the tests' database afresh once for the run; every test class shares it, one at a time.
/// </summary>
public class TestDatabase
{
    public TestDatabase()
    {
        using var db = new FoundationCalculatorDB();
        db.Database.EnsureDeleted();
        db.Database.EnsureCreated();
    }

    /// <summary>
    /// A new customer saved through the customer window's view model, as Сохранить does.
    /// </summary>
    public static CustomerDataWindowViewModel SaveNewCustomer(string name = "Петров Пётр Петрович")
    {
        var window = new CustomerDataWindowViewModel(-1, new FoundationCalculatorDB());
        CustomerDto customer = window.Customer;
        customer.Name = name;
        customer.NumberPhone = "+7(912)-345-67-89";
        customer.Passport = "4510 123456";
        customer.AddressRegistration = "Москва, Ленина 1";
        customer.AddressProperty = "Подольск, Мира 5";
        customer.DateStart = new DateTimeOffset(2026, 5, 1, 0, 0, 0, TimeSpan.Zero);
        customer.DateEnd = new DateTimeOffset(2026, 6, 1, 0, 0, 0, TimeSpan.Zero);
        customer.PrepaidExpense = "50000";
        customer.OtherData = "прочее";
        window.Save();
        return window;
    }
}

[CollectionDefinition("db")]
public class DatabaseCollection : ICollectionFixture<TestDatabase>
{
}
