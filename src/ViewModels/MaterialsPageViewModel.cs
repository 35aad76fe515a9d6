using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using ReactiveUI;
using VELRAREN.Database;
using VELRAREN.Mappers.Material;
using VELRAREN.Models;
using VELRAREN.Repository;
using VELRAREN.Repository.Interfaces;

namespace VELRAREN.ViewModels;

public class MaterialsPageViewModel : PageViewModelBase, IRepositoryViewer   
{
    private IMaterialRepository _materialRepository;
    private VelrarenMaterialRepository _velrarenMaterialRepository;
    
    public CustomerDataWindowViewModel ParentVm { get; }

    /// <summary>
    /// UnionBy keeps the first item per MaterialId. A catalogue material already in this Velraren
    /// therefore appears once, as the Velraren entry with its edited values. InjectDbContext must run
    /// first.
    /// </summary>
    public System.Collections.Generic.List<VelrarenMaterial> AvalibleMaterials => ParentVm.Customer.Velraren.VelrarenMaterials.UnionBy(_materialRepository.GetAll().ConvertAll(VelrarenMaterialDbMapper.ToMap), x => x.MaterialId).ToList();

    

    private VelrarenMaterial selectedMaterial;
    public VelrarenMaterial SelectedMaterial
    {
        get => selectedMaterial;
        set => this.RaiseAndSetIfChanged(ref selectedMaterial, value);
    }
    

    /// <summary>
    /// The context must be a FoundationCalculatorDB, otherwise the cast throws. Both repositories
    /// share this one context.
    /// </summary>
    public void InjectDbContext(DbContext context)
    {
        FoundationCalculatorDB dbContext = (FoundationCalculatorDB)context;
        _materialRepository = new MaterialRepository(dbContext);
        _velrarenMaterialRepository = new VelrarenMaterialRepository(dbContext);
        this.RaisePropertyChanged(nameof(AvalibleMaterials));
    }

    public MaterialsPageViewModel(CustomerDataWindowViewModel parentVm)
    {
        ParentVm = parentVm ?? throw new ArgumentNullException(nameof(parentVm));
    }

    public void AddSelectedMaterialToVelraren()
    {
        // The in-memory collection is updated first, then the row is stored; a material already
        // in the slab is not added again.
        if (ParentVm.Customer.Velraren.VelrarenMaterials.Contains(SelectedMaterial)) return;
        ParentVm.Customer.Velraren.VelrarenMaterials.Add(SelectedMaterial);
        _velrarenMaterialRepository.Create(SelectedMaterial);
    }

    public void RemoveSelectedMaterialFromVelraren()
    {
        // When the item is not in the collection, this throws before the database row is touched.
        if (!ParentVm.Customer.Velraren.VelrarenMaterials.Remove(SelectedMaterial))
            throw new InvalidOperationException($"Can't remove material {SelectedMaterial.Material.Name} from Velraren"); 
        _velrarenMaterialRepository.Remove(SelectedMaterial);
    }
}
