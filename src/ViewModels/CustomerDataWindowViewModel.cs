/*
 * Drives one customer window: it starts from an empty DTO for a new customer or from the mapped
 * stored customer, and the page view models all read that same DTO through ParentVm. Save chooses
 * between Create and Edit with the created flag, flips the flag, and then raises Saved. The first
 * Save of a new customer therefore inserts it, and every later Save updates it.
 */
#nullable enable
using System;
using VELRAREN.Mappers.Customer;
using VELRAREN.Models;
using VELRAREN.ModelsDto.Dto;
using VELRAREN.Repository;
using VELRAREN.Repository.Interfaces;

namespace VELRAREN.ViewModels;

public class CustomerDataWindowViewModel
{
    public VELRAREN.Repository.Interfaces.ICustomerRepository CustomerRepository { get; }
    public CustomerDto Customer { get; }

    public TotalDataPageViewModel TotalDataPageViewModel { get; }

    /// <summary>
    /// False until the first Save of a new customer; while it is false, Save inserts instead of
    /// updating.
    /// </summary>
    private bool created;

    public CustomerDataWindowViewModel(int customerId, Database.FoundationCalculatorDB dbContext)
    {
        CustomerRepository = new CustomerRepository(dbContext);

        TotalDataPageViewModel = new TotalDataPageViewModel(this);

        // An id of -1 means a new customer. The DTO starts with an empty Velraren so the pages have
        // something to bind to before the first save.
        if (customerId == -1)
        {
            created = false;
            Customer = new CustomerDto { Velraren = new Models.Velraren() };
        }
        else
        {
            created = true;
            CustomerDto? customerDto = CustomerDtoMapper.ToMap(CustomerRepository.Get(customerId));
            // If the mapper yields null, construction fails with an ArgumentNullException naming
            // customerId.
            Customer = customerDto ?? throw new ArgumentNullException(nameof(customerId));
        }
    }

    /// <summary>
    /// Raised after every Save, whichever branch ran.
    /// </summary>
    public event EventHandler? Saved;

    public void Save()
    {
        if (created)
        {
            CustomerRepository.Edit(Customer);
        }
        else
        {
            CustomerRepository.Create(Customer);
        }
        
        // After a Create, DbCustomer is linked, so the next Save's Edit can find the entity.
        created = true;
        Saved?.Invoke(this, EventArgs.Empty);
    }
}
