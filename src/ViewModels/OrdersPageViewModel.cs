/*
 * Lists all customers from one page-wide database context, tracks the selected one, and opens a
 * customer window for each open request. Customers is rebuilt from the database on every read, so
 * raising its change notice is how the list refreshes. Each open window's Saved event triggers
 * that refresh. Removal closes the removed customer's window first if it is open.
 */
using Avalonia.Controls;
using ReactiveUI;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using VELRAREN.Database;
using VELRAREN.ModelsDto.Dto;
using VELRAREN.Repository.Interfaces;
using VELRAREN.Mappers.Customer;
using VELRAREN.Models;
using VELRAREN.Views;

namespace VELRAREN.ViewModels;

public class OrdersPageViewModel : ReactiveObject
{
    private readonly ICustomerRepository _customerRepository;
    /// <summary>
    /// One context lives as long as the page and is shared with the repository.
    /// </summary>
    private readonly FoundationCalculatorDB _dbContext = new();
    public OrdersPageViewModel()
    {
        _customerRepository = new Repository.CustomerRepository(_dbContext);
    }

    private ObservableCollection<CustomerDto> GetAllCustomers()
    {
        // Rows read before are forgotten, so edits saved in a customer window show.
        _dbContext.DetachAllEntities();
        List<CustomerDto> list = _customerRepository.GetAll().ConvertAll(CustomerDtoMapper.ToMap);
        return new ObservableCollection<CustomerDto>(list);
    }

    /// <summary>
    /// Every read queries anew and returns a new collection.
    /// </summary>
    public ObservableCollection<CustomerDto> Customers => GetAllCustomers();

    private CustomerDto? _selectedCustomerItem;
    public CustomerDto? SelectedCustomerItem
    {
        get => _selectedCustomerItem;
        set
        {
            this.RaiseAndSetIfChanged(ref _selectedCustomerItem, value);
            // CanOpen depends on the selection, so its notice is raised along with it.
            this.RaisePropertyChanged(nameof(CanOpen));
        }
    }

    public bool CanOpen => SelectedCustomerItem != null;

    /// <summary>
    /// Holds the windows that are still open; CustomerOpen adds each one, and Closing removes it.
    /// </summary>
    private readonly List<Window> _openedWindows = new();

    public void RemoveItemClick()
    {
        // A selected customer is required. The cast assumes that every entry is a
        // CustomerDataWindow, which holds because only CustomerOpen adds entries.
        _openedWindows.Select(x => (CustomerDataWindow)x).FirstOrDefault(
            w => w.ViewModel.Customer.Id == SelectedCustomerItem.Id)?.Close();
        _customerRepository.Remove(SelectedCustomerItem.Id);
        this.RaisePropertyChanged(nameof(Customers));
    }

    private void CustomerOpen(int customerId)
    {
        CustomerDataWindow window = new(customerId);
        _openedWindows.Add(window);
        // Dropping the window on Closing keeps the list to windows that are still open.
        window.Closing += (object sender, WindowClosingEventArgs args) => _openedWindows.Remove(window);
        // Each save in the window refreshes this page's customer list.
        window.ViewModel.Saved += (object sender, EventArgs args) => this.RaisePropertyChanged(nameof(Customers));

        // -1 is the new-customer id that OnAddButtonClicked passes.
        if (customerId == -1)
            window.Title = "New customer";
        else
            window.Title = $"Customer {customerId}";

        window.Show();
    }

    public void SelectedCustomerOpen()
    {
        // Does nothing when no customer is selected.
        if (SelectedCustomerItem != null)
            CustomerOpen(SelectedCustomerItem.Id);
    }

    public void OnAddButtonClicked()
    {
        CustomerOpen(-1);
    }

}
