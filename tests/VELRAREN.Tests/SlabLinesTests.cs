/*
 * Tests of the slab's material and work lines. Each test adds catalogue items through
 * PriceListTests and picks one from the page's available list. It sets the count, adds or removes
 * the line, and saves through the window view model. It then reopens with Open on a new context to
 * read what was stored. The last test hands a reopened window to GeneralEstimatePageViewModel and
 * checks its totals.
 */
using VELRAREN.Database;
using VELRAREN.Models;
using VELRAREN.ViewModels;
using Xunit;

namespace VELRAREN.Tests;

/// <summary>
/// The slab's materials and works pages, joined as the customer window joins them: one context
/// for the window's view model and its pages.
/// </summary>
[Collection("db")]
public class SlabLinesTests
{
    /// <summary>
    /// The pages get the context through InjectDbContext after construction, so the window and both
    /// pages track one set of entities.
    /// </summary>
    private static (CustomerDataWindowViewModel, MaterialsPageViewModel, WorksPageViewModel) Open(int customerId)
    {
        var db = new FoundationCalculatorDB();
        var window = new CustomerDataWindowViewModel(customerId, db);
        var materials = new MaterialsPageViewModel(window);
        materials.InjectDbContext(db);
        var works = new WorksPageViewModel(window);
        works.InjectDbContext(db);
        return (window, materials, works);
    }

    [Fact]
    public void IncludedMaterialIsSavedAndReadBack()
    {
        PriceListTests.AddMaterial("Бетон М300", 5200);
        var (window, page, _) = Open(TestDatabase.SaveNewCustomer().Customer.Id);

        // A line is added for whatever candidate is in SelectedMaterial, so that property is set
        // first.
        page.SelectedMaterial = page.AvalibleMaterials.Single(m => m.Material.Name == "Бетон М300");
        // The count is set on the candidate before it is added, and the stored line keeps it.
        page.SelectedMaterial.CountEdit = 12;
        page.AddSelectedMaterialToVelraren();
        // Ticking a material that the slab already holds adds no second line.
        page.AddSelectedMaterialToVelraren();
        Assert.Single(window.Customer.Velraren.VelrarenMaterials);
        window.Save();

        // Item1 is the window view model of a fresh Open, so the line is read back from the
        // database.
        var line = Open(window.Customer.Id).Item1.Customer.Velraren.VelrarenMaterials.Single();
        // PriceEdit still holds the catalogue price, because the test never edits it.
        Assert.Equal(("Бетон М300", 5200d, 12), (line.Material.Name, line.PriceEdit, line.CountEdit));
    }

    [Fact]
    public void IncludedWorkIsSavedAndReadBack()
    {
        PriceListTests.AddWork("Заливка плиты", 800);
        var (window, _, page) = Open(TestDatabase.SaveNewCustomer().Customer.Id);

        page.SelectedWork = page.AvalibleWorks.Single(w => w.Work.Name == "Заливка плиты");
        page.SelectedWork.CountEdit = 3;
        page.AddSelectedWorkToVelraren();
        page.AddSelectedWorkToVelraren();
        Assert.Single(window.Customer.Velraren.VelrarenWorks);
        window.Save();

        var line = Open(window.Customer.Id).Item1.Customer.Velraren.VelrarenWorks.Single();
        Assert.Equal(("Заливка плиты", 800, 3), (line.Work.Name, line.PriceEdit, line.CountEdit));
    }

    [Fact]
    public void ExcludedLinesAreGoneAfterSaving()
    {
        PriceListTests.AddMaterial("Геотекстиль", 90);
        PriceListTests.AddWork("Уплотнение", 150);
        var (window, materials, works) = Open(TestDatabase.SaveNewCustomer().Customer.Id);
        materials.SelectedMaterial = materials.AvalibleMaterials.Single(m => m.Material.Name == "Геотекстиль");
        materials.AddSelectedMaterialToVelraren();
        works.SelectedWork = works.AvalibleWorks.Single(w => w.Work.Name == "Уплотнение");
        works.AddSelectedWorkToVelraren();
        window.Save();

        (window, materials, works) = Open(window.Customer.Id);
        materials.SelectedMaterial = materials.AvalibleMaterials.Single(m => m.Material.Name == "Геотекстиль");
        // After reopening, the catalogue item is picked again, and its stored line is removed
        // through it.
        materials.RemoveSelectedMaterialFromVelraren();
        works.SelectedWork = works.AvalibleWorks.Single(w => w.Work.Name == "Уплотнение");
        works.RemoveSelectedWorkFromVelraren();
        window.Save();

        var slab = Open(window.Customer.Id).Item1.Customer.Velraren;
        // Both lists are empty after reopening, so the second save deletes the lines rather than
        // only detaching them in memory.
        Assert.Empty(slab.VelrarenMaterials);
        Assert.Empty(slab.VelrarenWorks);
    }

    [Fact]
    public void CatalogueItemInTheSlabIsListedOnceAndOthersCannotBeRemoved()
    {
        PriceListTests.AddMaterial("Арматура", 60);
        var (window, page, _) = Open(TestDatabase.SaveNewCustomer().Customer.Id);
        page.SelectedMaterial = page.AvalibleMaterials.Single(m => m.Material.Name == "Арматура");
        page.AddSelectedMaterialToVelraren();
        window.Save();

        // The saved catalogue item appears once in the list, now carrying its slab in Velraren.
        var listed = page.AvalibleMaterials.Where(m => m.Material.Name == "Арматура").ToList();
        Assert.Single(listed);
        Assert.NotNull(listed[0].Velraren);

        page.SelectedMaterial = page.AvalibleMaterials.First(m => m.Material.Name != "Арматура");
        // Removing a candidate that the slab does not hold is expected to throw
        // InvalidOperationException.
        Assert.Throws<InvalidOperationException>(page.RemoveSelectedMaterialFromVelraren);
    }

    [Fact]
    public void EstimateSumsPriceTimesCount()
    {
        PriceListTests.AddMaterial("Утеплитель", 1500);
        PriceListTests.AddWork("Монтаж утеплителя", 400);
        var (window, materials, works) = Open(TestDatabase.SaveNewCustomer().Customer.Id);
        materials.SelectedMaterial = materials.AvalibleMaterials.Single(m => m.Material.Name == "Утеплитель");
        materials.SelectedMaterial.CountEdit = 2;
        materials.AddSelectedMaterialToVelraren();
        works.SelectedWork = works.AvalibleWorks.Single(w => w.Work.Name == "Монтаж утеплителя");
        works.SelectedWork.CountEdit = 5;
        works.AddSelectedWorkToVelraren();
        window.Save();

        // The estimate is built on a reopened window, so it sums what was stored.
        var estimate = new GeneralEstimatePageViewModel(Open(window.Customer.Id).Item1);

        // There is one line of each kind, even though the catalogue holds items added by other
        // tests.
        Assert.Single(estimate.Materials);
        Assert.Single(estimate.Works);
        // Materials 1500 × 2 = 3000, works 400 × 5 = 2000, total 3000 + 2000 = 5000.
        Assert.Equal(3000, estimate.TotalMaterialsCost);
        Assert.Equal(2000, estimate.TotalWorksCost);
        Assert.Equal(5000, estimate.TotalCost);
    }
}
