using VELRAREN.ViewModels;
using Xunit;

namespace VELRAREN.Tests;

[Collection("db")]
public class CustomerTests
{
    [Fact]
    public void JournalListsEveryStoredCustomer()
    {
        var saved = TestDatabase.SaveNewCustomer("Журналов Иван Ильич");

        var row = new OrdersPageViewModel().Customers.Single(c => c.Id == saved.Customer.Id);

        Assert.Equal("Журналов Иван Ильич", row.Name);
        Assert.Equal("+7(912)-345-67-89", row.NumberPhone);
        Assert.Equal("4510 123456", row.Passport);
        Assert.Equal("Москва, Ленина 1", row.AddressRegistration);
        Assert.Equal("Подольск, Мира 5", row.AddressProperty);
        Assert.Equal(new DateTime(2026, 5, 1), row.DateStart.DateTime);
        Assert.Equal("50000", row.PrepaidExpense);
        Assert.Equal("прочее", row.OtherData);
    }
}
