/*
 * Customer tests against the shared database. Each test saves a customer through the customer
 * window's view model with TestDatabase.SaveNewCustomer. It then checks what the journal
 * (OrdersPageViewModel), a fresh context or a reopened window reads back. Lookups go by the saved
 * id, because other tests add rows too. The last two tests call Customer.UpdateFields and
 * CustomerRepository directly.
 */
using VELRAREN.Database;
using VELRAREN.Models;
using VELRAREN.ModelsDto.Dto;
using VELRAREN.Repository;
using VELRAREN.ViewModels;
using Xunit;

namespace VELRAREN.Tests;

/// <summary>
/// The "db" collection gives this class the shared TestDatabase fixture and keeps its tests from
/// running in parallel with the other classes in that collection.
/// </summary>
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
        // .DateTime drops the offset, so the midnight values saved with a zero offset compare as
        // plain dates.
        Assert.Equal(new DateTime(2026, 5, 1), row.DateStart.DateTime);
        Assert.Equal(new DateTime(2026, 6, 1), row.DateEnd.DateTime);
        Assert.Equal("50000", row.PrepaidExpense);
        Assert.Equal("прочее", row.OtherData);
    }

    [Fact]
    public void AddStoresTheCustomerWithAnEmptySlab()
    {
        var saved = TestDatabase.SaveNewCustomer("Новиков Олег Петрович");

        using var db = new FoundationCalculatorDB();
        Customer stored = db.Customers.Single(c => c.Id == saved.Customer.Id);
        // The name words are stored in surname, first name, patronymic order, and the passport is
        // stored as two integers.
        Assert.Equal(("Новиков", "Олег", "Петрович"), (stored.SecondName, stored.FirstName, stored.Patronymic));
        Assert.Equal((4510, 123456), (stored.SeriesPassport, stored.NumberPassport));
        // Saving a new customer is expected to create exactly one slab row in Ushps for it.
        Assert.Single(db.Ushps.Where(v => v.CustomerId == stored.Id));
    }

    [Fact]
    public void OpenShowsTheStoredValues()
    {
        int id = TestDatabase.SaveNewCustomer("Открытов Иван Ильич").Customer.Id;

        // Passing a real id instead of -1 opens the stored customer; the fresh context ensures the
        // values come from the database.
        CustomerDto opened = new CustomerDataWindowViewModel(id, new FoundationCalculatorDB()).Customer;

        Assert.Equal(id, opened.Id);
        Assert.Equal("Открытов Иван Ильич", opened.Name);
        Assert.Equal("4510 123456", opened.Passport);
        Assert.Equal("Подольск, Мира 5", opened.AddressProperty);
        Assert.Equal(new DateTime(2026, 6, 1), opened.DateEnd.DateTime);
        Assert.NotNull(opened.Velraren);
    }

    [Fact]
    public void SecondSaveEditsTheSameCustomerAndTheJournalShowsIt()
    {
        var window = TestDatabase.SaveNewCustomer("Правкин Иван Ильич");
        var journal = new OrdersPageViewModel();
        // The count taken before the second save shows that Save on an already stored customer
        // inserts no new row.
        int before = journal.Customers.Count;

        window.Customer.Name = "Правкин Пётр Ильич";
        window.Customer.PrepaidExpense = "70000";
        window.Save();

        var rows = journal.Customers;
        Assert.Equal(before, rows.Count);
        var row = rows.Single(c => c.Id == window.Customer.Id);
        Assert.Equal("Правкин Пётр Ильич", row.Name);
        Assert.Equal("70000", row.PrepaidExpense);
    }

    [Fact]
    public void RemoveDeletesTheCustomerWithItsSlabAndLines()
    {
        var window = TestDatabase.SaveNewCustomer("Удалов Иван Ильич");
        var material = PriceListTests.AddMaterial("Удаляемый бетон", 100);
        window.Customer.Velraren.VelrarenMaterials.Add(new VelrarenMaterial { MaterialId = material.Id, PriceEdit = 1, CountEdit = 1 });
        window.Save();
        Guid slabId = window.Customer.Velraren.Id;
        var journal = new OrdersPageViewModel();

        journal.SelectedCustomerItem = journal.Customers.Single(c => c.Id == window.Customer.Id);
        journal.RemoveItemClick();

        using var db = new FoundationCalculatorDB();
        Assert.DoesNotContain(journal.Customers, c => c.Id == window.Customer.Id);
        // The customer, its slab and the slab's material lines are all expected to be gone when
        // read from a fresh context.
        Assert.False(db.Customers.Any(c => c.Id == window.Customer.Id));
        Assert.False(db.Ushps.Any(v => v.Id == slabId));
        Assert.False(db.VelrarenMaterials.Any(m => m.VelrarenId == slabId));
    }

    [Fact]
    public void UpdateFieldsSplitsTheNameAndThePassport()
    {
        var customer = new Customer();
        // Only the first three words of Name are used; the fourth is dropped, as the assertion
        // shows.
        var dto = new CustomerDto { Name = "Иванов Иван Иванович лишнее", Passport = "4510 123456", PrepaidExpense = "10" };

        customer.UpdateFields(dto);

        Assert.Equal(("Иванов", "Иван", "Иванович"), (customer.SecondName, customer.FirstName, customer.Patronymic));
        Assert.Equal((4510, 123456), (customer.SeriesPassport, customer.NumberPassport));
        // Two name words leave no third part, which surfaces as IndexOutOfRangeException; a
        // non-numeric series fails with FormatException.
        Assert.Throws<IndexOutOfRangeException>(() => customer.UpdateFields(new CustomerDto { Name = "Иванов Иван", Passport = "1 2", PrepaidExpense = "1" }));
        Assert.Throws<FormatException>(() => customer.UpdateFields(new CustomerDto { Name = "А Б В", Passport = "серия 2", PrepaidExpense = "1" }));
    }

    [Fact]
    public void EditWithoutAStoredCustomerAndRemoveOfAnUnknownIdReturnFalse()
    {
        var repository = new CustomerRepository(new FoundationCalculatorDB());

        // A DTO with no Id set (0) finds no stored customer, and -5 matches none, so both calls
        // return false rather than throw.
        Assert.False(repository.Edit(new CustomerDto { Name = "А Б В" }));
        Assert.False(repository.Remove(-5));
    }
}
