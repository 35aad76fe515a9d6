/*
 * Customer store contract with integer ids; it creates and edits from the DTO and reports success
 * as bool.
 */
using VELRAREN.Models;
using VELRAREN.ModelsDto.Dto;

namespace VELRAREN.Repository.Interfaces;

public interface ICustomerRepository
{
    int Create(CustomerDto dbModel);
    Customer Get(int id);
    List<Customer> GetAll();
    bool Edit(CustomerDto dbEditModel);
    bool Remove(int id);
}
