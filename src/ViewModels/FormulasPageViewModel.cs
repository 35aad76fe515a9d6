/*
 * Holds the customer window's view model for one of its pages and throws ArgumentNullException
 * when that parent is null.
 */
using System;
using VELRAREN.Database;

namespace VELRAREN.ViewModels;

using Repository.Interfaces;

public class FormulasPageViewModel : PageViewModelBase
{
    private readonly ICustomerRepository _customerRepository;
    public CustomerDataWindowViewModel ParentVm { get; }

    public FormulasPageViewModel(CustomerDataWindowViewModel parentVm)
    {
        ParentVm = parentVm ?? throw new ArgumentNullException(nameof(parentVm));
        _customerRepository = new Repository.CustomerRepository(new FoundationCalculatorDB());
    }
}
