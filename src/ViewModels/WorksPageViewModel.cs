using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using ReactiveUI;
using VELRAREN.Database;
using VELRAREN.Mappers.Work;
using VELRAREN.Models;
using VELRAREN.Repository;
using VELRAREN.Repository.Interfaces;

namespace VELRAREN.ViewModels;

public class WorksPageViewModel : PageViewModelBase, IRepositoryViewer
{
    private IWorkRepository _workRepository;
    private VelrarenWorkRepository _velrarenWorkRepository;
    public CustomerDataWindowViewModel ParentVm { get; }
    /// <summary>
    /// UnionBy keeps the first item per WorkId, so works already in this Velraren win over catalogue
    /// copies. InjectDbContext must run first.
    /// </summary>
    public List<VelrarenWork> AvalibleWorks => ParentVm.Customer.Velraren.VelrarenWorks.UnionBy(_workRepository.GetAll().ConvertAll(VelrarenWorkDbMapper.ToMap),
        w => w.WorkId).ToList();

    private VelrarenWork selectedWork;
    public VelrarenWork SelectedWork
    {
        get => selectedWork;
        set => this.RaiseAndSetIfChanged(ref selectedWork, value);
    }

    public void AddSelectedWorkToVelraren()
    {
        // The in-memory collection is updated first, then the row is stored; a work already in
        // the slab is not added again.
        if (ParentVm.Customer.Velraren.VelrarenWorks.Contains(SelectedWork)) return;
        ParentVm.Customer.Velraren.VelrarenWorks.Add(SelectedWork);
        _velrarenWorkRepository.Create(SelectedWork);
    }

    public void RemoveSelectedWorkFromVelraren()
    {
        // The result of Remove is not checked; the database delete by Id runs either way.
        ParentVm.Customer.Velraren.VelrarenWorks.Remove(SelectedWork);
        _velrarenWorkRepository.Remove(SelectedWork.Id);
    }
    

    public WorksPageViewModel(CustomerDataWindowViewModel parentVm)
    {
        ParentVm = parentVm ?? throw new ArgumentNullException(nameof(parentVm));
    }

    /// <summary>
    /// The context must be a FoundationCalculatorDB, otherwise the casts throw. Both repositories
    /// share it.
    /// </summary>
    public void InjectDbContext(DbContext context)
    {
        _workRepository = new WorkRepository((FoundationCalculatorDB)context);
        _velrarenWorkRepository = new VelrarenWorkRepository((FoundationCalculatorDB)context);
        this.RaisePropertyChanged(nameof(AvalibleWorks));      
    }
}
