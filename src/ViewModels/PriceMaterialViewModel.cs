/*
 * Edits the catalogue of materials. One database context, created by the constructor, serves both
 * the material and unit repositories. The name, price, count and unit fields are bound to a form.
 * Add builds a material from them, falling back to the first stored unit when none is chosen.
 * Remove deletes the selected row by its Id. After each change, raising Materials makes the bound
 * list query again and show the result.
 */
using System.Collections.Generic;
using System.Linq;
using VELRAREN.Database;
using VELRAREN.ModelsDto.Dto;
using VELRAREN.Repository;
using VELRAREN.Repository.Interfaces;
using VELRAREN.Mappers.Material;
using VELRAREN.Mappers.Unit;
using VELRAREN.Requests;


namespace VELRAREN.ViewModels;

using ReactiveUI;

public class PriceMaterialViewModel : ReactiveObject
{
    private readonly IMaterialRepository _materialRepository;
    private readonly IUnitRepository _unitRepository;

    private MaterialDto? _selectMaterialItem;
    private string _name;
    private int _price;
    private int _count;
    private UnitDto _selectUnit;

    public PriceMaterialViewModel()
    {
        FoundationCalculatorDB dbProvider = new FoundationCalculatorDB();
        _unitRepository = new UnitRepository(dbProvider);
        _materialRepository = new MaterialRepository(dbProvider);
    }
    /// <summary>
    /// Queried and mapped anew on every read.
    /// </summary>
    public List<MaterialDto> Materials => _materialRepository.GetAll().ConvertAll(MaterialDtoMapper.ToMap);

    public MaterialDto? SelectMaterialItem
    {
        get => _selectMaterialItem;
        set => this.RaiseAndSetIfChanged(ref _selectMaterialItem, value);
    }

    public string Name
    {
        get => _name;
        set => this.RaiseAndSetIfChanged(ref _name, value);
    }

    public int Price
    {
        get => _price;
        set => this.RaiseAndSetIfChanged(ref _price, value);
    }

    public int Count
    {
        get => _count;
        set => this.RaiseAndSetIfChanged(ref _count, value);
    }
    
    /// <summary>
    /// Reads SelectUnit but raises no change notice under its own name.
    /// </summary>
    public UnitDto Unit => SelectUnit;
    
    /// <summary>
    /// Every read queries and maps the units anew.
    /// </summary>
    public List<UnitDto> Units =>
        _unitRepository.GetAll().ConvertAll(x => new UnitDtoMapper().ToMap(x));
    
    public UnitDto SelectUnit
    {
        get => _selectUnit;
        set => this.RaiseAndSetIfChanged(ref _selectUnit, value);
    }

    public void OnAddButtonClicked()
    {
        MaterialRequest materialRequest = new MaterialRequest()
        {
            Name = Name,
            Price = Price,
            Count = Count
        };

        
        // Without a chosen unit, the first stored unit is used. The setter's notice makes the unit
        // box show it, and Units[0] throws when no unit is stored.
        if (SelectUnit is null)
        {
            SelectUnit ??= Units[0];
        }
        // The unit is read from the backing field, which the fallback above has already set.
        Models.Material material = MaterialDbMapper.ToMap(materialRequest, _selectUnit.Id);
        _materialRepository.Create(material);
        this.RaisePropertyChanged(nameof(Materials));
    }

    public void RemoveButtonClicked()
    {
        // The material is found by the selected row's Id. First throws if none match, and a
        // selected item is required.
        _materialRepository.Remove(_materialRepository.GetAll().First(x => x.Id == _selectMaterialItem.Id).Id);
        // The notice makes the list re-read and drop the removed row.
        this.RaisePropertyChanged(nameof(Materials));
    }
    
}
