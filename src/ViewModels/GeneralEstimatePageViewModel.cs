/*
 * Computes estimate totals from the customer entity linked to the parent's DTO. Each total is the
 * sum of the edited price times the edited count over the Velraren's materials or works. The grand
 * total adds the two. Everything is recomputed on each read.
 */
#nullable enable
using System;
using VELRAREN.Database;

namespace VELRAREN.ViewModels;

using System.Collections.Generic;
using System.Linq;
using Repository.Interfaces;
using Models;

public class GeneralEstimatePageViewModel : PageViewModelBase
{
    private readonly ICustomerRepository _customerRepository;
    public CustomerDataWindowViewModel ParentVm { get; }

    /// <summary>
    /// This is the entity linked to the DTO, so the sums read its Velraren rather than the DTO's
    /// own.
    /// </summary>
    public Customer Customer => ParentVm.Customer.DbCustomer;
    public List<VelrarenMaterial> Materials => Customer.Velraren.VelrarenMaterials.ToList();
    /// <summary>
    /// The explicit cast to int drops any fraction of the sum.
    /// </summary>
    public int TotalMaterialsCost => (int)Materials.Sum(x => x.PriceEdit * x.CountEdit);

    public List<VelrarenWork> Works => Customer.Velraren.VelrarenWorks.ToList();
    public int TotalWorksCost => Works.Sum(x => x.PriceEdit * x.CountEdit);

    public int TotalCost => TotalMaterialsCost + TotalWorksCost;

    public GeneralEstimatePageViewModel(CustomerDataWindowViewModel parentVm)
    {
        ParentVm = parentVm ?? throw new ArgumentNullException(nameof(parentVm));
        _customerRepository = new Repository.CustomerRepository(new FoundationCalculatorDB());
    }
}
