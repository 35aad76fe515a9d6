/*
 * Price list tests drive PriceWorkPageViewModel and PriceMaterialViewModel the way their forms do.
 * They set Name, Price and, where needed, SelectUnit, then call the add, save or remove handler.
 * Each check reads a new view model, so the result comes from the database and not from the
 * instance that made the change. AddMaterial and AddWork also put catalogue items in place for the
 * other test classes.
 */
using VELRAREN.Database;
using VELRAREN.Models;
using VELRAREN.ViewModels;
using Xunit;

namespace VELRAREN.Tests;

[Collection("db")]
public class PriceListTests
{
    /// <summary>
    /// A material added through the price list's form, with the unit it offers first.
    /// </summary>
    public static Material AddMaterial(string name, int price)
    {
        // No unit is chosen, so the view model's default, the first unit, is used.
        var prices = new PriceMaterialViewModel { Name = name, Price = price };
        prices.OnAddButtonClicked();
        using var db = new FoundationCalculatorDB();
        // Single fails if a name was added twice, so every caller passes a name of its own.
        return db.Materials.Single(m => m.Name == name);
    }

    public static Work AddWork(string name, int price)
    {
        var prices = new PriceWorkPageViewModel { Name = name, Price = price };
        prices.OnAddButtonClicked();
        using var db = new FoundationCalculatorDB();
        return db.Works.Single(w => w.Name == name);
    }

    [Fact]
    public void AddedWorkIsListedWithItsChosenUnit()
    {
        var prices = new PriceWorkPageViewModel { Name = "Армирование", Price = 1200 };
        // Index 2 needs at least three units in the schema; the check compares by name, not
        // against a fixed unit.
        prices.SelectUnit = prices.Units[2];
        prices.OnAddButtonClicked();

        var row = new PriceWorkPageViewModel().Works.Single(w => w.Name == "Армирование");
        Assert.Equal(1200, row.Price);
        Assert.Equal(prices.Units[2].Name, row.UnitDtoName);
    }

    [Fact]
    public void WorkAndMaterialWithoutAChosenUnitTakeTheFirstUnit()
    {
        AddWork("Разметка", 300);
        AddMaterial("Песок", 450);

        var works = new PriceWorkPageViewModel();
        var materials = new PriceMaterialViewModel();
        // Work rows carry only the unit's name, while material rows carry a unit DTO, hence the
        // two access paths.
        Assert.Equal(works.Units[0].Name, works.Works.Single(w => w.Name == "Разметка").UnitDtoName);
        Assert.Equal(materials.Units[0].Name, materials.Materials.Single(m => m.Name == "Песок").Unit.Name);
    }

    [Fact]
    public void EditedWorkSurvivesAFreshStart()
    {
        AddWork("Опалубка", 500);
        var prices = new PriceWorkPageViewModel();
        prices.SelectWorkItem = prices.Works.Single(w => w.Name == "Опалубка");

        // The selected row is edited in place, and EditSaveButtonClicked then writes it back with
        // the chosen unit.
        prices.SelectWorkItem.Name = "Опалубка щитовая";
        prices.SelectWorkItem.Price = 650;
        prices.SelectUnit = prices.Units[1];
        prices.EditSaveButtonClicked();

        var row = new PriceWorkPageViewModel().Works.Single(w => w.Name == "Опалубка щитовая");
        Assert.Equal(650, row.Price);
        Assert.Equal(prices.Units[1].Name, row.UnitDtoName);
        // Editing changes the existing row, so the old name must not survive as another row.
        Assert.DoesNotContain(new PriceWorkPageViewModel().Works, w => w.Name == "Опалубка");
    }

    [Fact]
    public void RemovedWorkIsGone()
    {
        AddWork("Демонтаж", 100);
        var prices = new PriceWorkPageViewModel();
        prices.SelectWorkItem = prices.Works.Single(w => w.Name == "Демонтаж");

        prices.RemoveButtonClicked();

        Assert.DoesNotContain(new PriceWorkPageViewModel().Works, w => w.Name == "Демонтаж");
    }

    [Fact]
    public void AddedMaterialIsListedWithPriceAndUnit()
    {
        var prices = new PriceMaterialViewModel { Name = "Пеноплэкс", Price = 900 };
        prices.SelectUnit = prices.Units[3];
        prices.OnAddButtonClicked();

        var row = new PriceMaterialViewModel().Materials.Single(m => m.Name == "Пеноплэкс");
        Assert.Equal(900, row.Price);
        Assert.Equal(prices.Units[3].Name, row.Unit.Name);
    }

    [Fact]
    public void RemoveMaterialTakesTheSelectedOneEvenWhenNamesRepeat()
    {
        AddMaterial("Щебень", 700);
        AddMaterial("Гравий", 800);
        var prices = new PriceMaterialViewModel();
        prices.SelectMaterialItem = prices.Materials.Single(m => m.Name == "Гравий");

        prices.RemoveButtonClicked();

        var names = new PriceMaterialViewModel().Materials.Select(m => m.Name).ToList();
        Assert.Contains("Щебень", names);
        Assert.DoesNotContain("Гравий", names);

        // Two rows now share the name Щебень and differ only by price. Removing the 900 one must
        // leave the 700 one, because removal goes by the selected row and not by its name.
        new PriceMaterialViewModel { Name = "Щебень", Price = 900 }.OnAddButtonClicked();
        prices = new PriceMaterialViewModel();
        prices.SelectMaterialItem = prices.Materials.Single(m => m.Name == "Щебень" && m.Price == 900);
        prices.RemoveButtonClicked();

        Assert.Equal(700, new PriceMaterialViewModel().Materials.Single(m => m.Name == "Щебень").Price);
    }
}
