/*
 * Edits the catalogue of works, with one database context, created by the constructor, serving the
 * work and unit repositories. Add, edit and remove each write through the work repository and then
 * raise Works, whose getter re-queries into a new collection. Add and edit take the chosen unit,
 * or the first stored unit when none is chosen. Units is read once and cached, so units stored
 * later do not appear while this view model lives.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Avalonia.Controls;
using QS.Utilities.Debug;
using ReactiveUI;
using VELRAREN.Database;
using VELRAREN.ModelsDto.Dto;
using VELRAREN.Repository;
using VELRAREN.Repository.Interfaces;
using VELRAREN.Mappers.Unit;
using VELRAREN.Mappers.Work;
using VELRAREN.Models;
using VELRAREN.Requests;
using VELRAREN.Views;

namespace VELRAREN.ViewModels;

public class PriceWorkPageViewModel : ReactiveObject
{
    private readonly IWorkRepository _workRepository;
    private readonly IUnitRepository _unitRepository;

    private WorkDto? _selectWorkItem;
    private string _name;
    private int _price;
    private int _count;
    private UnitDto _selectUnit;
    /// <summary>
    /// Filled on the first read of Units and kept from then on.
    /// </summary>
    private List<UnitDto>? _units;

    public PriceWorkPageViewModel()
    {
        // Records a named time point for PerformanceHelper's timing of this constructor.
        PerformanceHelper.AddTimePoint("start priceWorkCtor");
        FoundationCalculatorDB dbProvider = new FoundationCalculatorDB();
        _workRepository = new WorkRepository(dbProvider);
        _unitRepository = new UnitRepository(dbProvider);
    }

    public WorkDto? SelectWorkItem
    {
        get => _selectWorkItem;
        set => this.RaiseAndSetIfChanged(ref _selectWorkItem, value);
    }

    /// <summary>
    /// Each read queries the database and builds a new collection.
    /// </summary>
    public ObservableCollection<WorkDto> Works
    {
        get
        {
            List<WorkDto> list = _workRepository.GetAll().ConvertAll(WorkDtoMapper.ToMap);
            return new ObservableCollection<WorkDto>(list);
        }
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

    public UnitDto SelectUnit
    {
        get => _selectUnit;
        set => this.RaiseAndSetIfChanged(ref _selectUnit, value);
    }

    /// <summary>
    /// Needs a selected unit, because the backing field is dereferenced directly.
    /// </summary>
    public string UnitDtoName => _selectUnit.Name;

    /// <summary>
    /// One list for both unit boxes, so a unit chosen in one is an item of the other.
    /// </summary>
    public List<UnitDto> Units =>
        _units ??= _unitRepository.GetAll().ConvertAll(x => new UnitDtoMapper().ToMap(x));

    public void OnAddButtonClicked()
    {
        WorkRequest workRequest = new WorkRequest()
        {
            Name = Name,
            Price = Price,
            Count = Count
        };

        // The fallback picks the first cached unit, and Units[0] throws when none is stored.
        if (SelectUnit is null)
        {
            SelectUnit ??= Units[0];
        }

        Work work = WorkDbMapper.ToMap(workRequest, _selectUnit.Id);

        _workRepository.Create(work);
        this.RaisePropertyChanged(nameof(Works));
    }

    public void EditSaveButtonClicked()
    {
        // Editing also applies a unit: the chosen one, or the first stored unit, which replaces
        // the work's unit.
        if (SelectUnit is null)
        {
            SelectUnit ??= Units[0];
        }

        // The selected work's values and the unit Id are mapped to an entity, which is stored
        // under that entity's Id.
        var work = EditWorkDbMapper.ToMap(_selectWorkItem, _selectUnit.Id);
        _workRepository.Edit(work.Id, work);
        this.RaisePropertyChanged(nameof(Works));
    }

    public void RemoveButtonClicked()
    {
        // Needs a selected work, because its Id is read directly.
        _workRepository.Remove(_selectWorkItem.Id);
        this.RaisePropertyChanged(nameof(Works));
    }
}
