/*
 * Stores and loads customers through one Entity Framework context that the caller supplies and
 * every method shares. Create builds an entity from a DTO, saves it and links the DTO to it
 * through DbCustomer. Edit works only on that linked entity, so a DTO is saved with Create before
 * Edit can succeed. Remove finds the row by id, deletes it and saves.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using VELRAREN.Database;
using VELRAREN.Mappers.Customer;
using VELRAREN.Models;
using VELRAREN.ModelsDto.Dto;
using VELRAREN.Repository.Interfaces;

namespace VELRAREN.Repository;

public class CustomerRepository: ICustomerRepository
{
    private readonly FoundationCalculatorDB _provider;

    /// <summary>
    /// The repository uses this context but does not create or dispose it.
    /// </summary>
    public CustomerRepository(FoundationCalculatorDB provider)
    {
        _provider = provider;
    }

    public int Create(CustomerDto dbModel)
    {
        Customer model = new Customer();
        model.UpdateFields(dbModel);
        // Linking the DTO to its entity here is what lets a later Edit of the same DTO find
        // something to update.
        dbModel.DbCustomer = model;
        var customer = _provider.Customers.Add(model);
        _provider.SaveChanges();
            
        // The key is generated on SaveChanges, so it is read back from the entry only after saving
        // and then copied onto the DTO.
        dbModel.Id = customer.Entity.Id;
        return dbModel.Id;
    }

    /// <summary>
    /// AsSplitQuery makes EF Core load each included collection with its own SQL query rather than
    /// one large join.
    /// </summary>
    public Customer Get(int id)
    {
        // Loads the Velraren with its materials and works, each with its catalogue item and unit,
        // its outline points and its terraces with theirs. Returns null when no customer has this id.
        return _provider.Customers
            .AsSplitQuery()
            .Include(c => c.Velraren)
            .ThenInclude(x => x.PointsVelraren)
            .Include(c => c.Velraren)
            .ThenInclude(x => x.Terraces)
            .ThenInclude(t => t.PointsTerrace)
            .Include(c => c.Velraren)
            .ThenInclude(x => x.VelrarenMaterials)
            .ThenInclude(m => m.Material)
            .ThenInclude(m => m.Unit)
            .Include(c => c.Velraren)
            .ThenInclude(x => x.VelrarenWorks)
            .ThenInclude(w => w.Work)
            .ThenInclude(w => w.Unit)
            .FirstOrDefault(c => c.Id == id);
    }

    public List<Customer> GetAll()
    {
        // Loads customers only, without their Velraren.
        return _provider.Customers.ToList();
    }

    public bool Edit(CustomerDto dbEditModel)
    {
        Customer dbCustomer = dbEditModel.DbCustomer;
        // A DTO that was never linked to an entity is refused here and nothing is saved.
        if (dbCustomer is null)
            return false;
            
        dbCustomer.UpdateFields(dbEditModel);
        _provider.SaveChanges();
            
        return true;
    }

    public bool Remove(int id)
    {
        var customer =  _provider.Customers.FirstOrDefault(x => x.Id == id);
        // An unknown id returns false without touching the database.
        if (customer is null)
            return false;
        _provider.Remove(customer);
        _provider.SaveChanges();
        return true;
    }
}
