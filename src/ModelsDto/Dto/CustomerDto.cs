/*
 * Bindable customer form model. Every property except Id and DbCustomer goes through ReactiveUI's
 * RaiseAndSetIfChanged, so a bound view receives a change notification when a value changes. Name
 * and Passport keep space-separated text that Customer.UpdateFields later splits into three name
 * parts and two numeric passport parts. PrepaidExpense also stays as text until that call parses
 * it as an integer. Id and DbCustomer are plain properties and raise no notification.
 */
using System;
using ReactiveUI;
using VELRAREN.Models;

namespace VELRAREN.ModelsDto.Dto;

public class CustomerDto : ReactiveObject
{
    public int Id { get; set; }

    private string _name;

    public string Name
    {
        get => _name;
        // RaiseAndSetIfChanged stores the value and notifies only when it differs from the current
        // one, so assigning an equal value raises nothing.
        set => this.RaiseAndSetIfChanged(ref _name, value);
    }

    private string _phone;
    public string NumberPhone
    {
        get => _phone;
        set => this.RaiseAndSetIfChanged(ref _phone, value);
    }
    private string _passport;
    public string Passport
    {
        get => _passport;
        set => this.RaiseAndSetIfChanged(ref _passport, value);
    }

    private string _addressRegistration;

    public string AddressRegistration
    {
        get => _addressRegistration;
        set => this.RaiseAndSetIfChanged(ref _addressRegistration, value);
    }

    private string _addressProperty;

    public string AddressProperty
    {
        get => _addressProperty;
        set => this.RaiseAndSetIfChanged(ref _addressProperty, value);
    }

    /// <summary>
    /// Both dates start at the moment the object is created, so a new form begins at the current
    /// date and not at DateTimeOffset.MinValue.
    /// </summary>
    private DateTimeOffset _dateStart = DateTimeOffset.Now;

    public DateTimeOffset DateStart
    {
        get => _dateStart;
        set => this.RaiseAndSetIfChanged(ref _dateStart, value);
    }

    private DateTimeOffset _dateEnd = DateTimeOffset.Now;   

    public DateTimeOffset DateEnd
    {
        get => _dateEnd;
        set => this.RaiseAndSetIfChanged(ref _dateEnd, value);
    }

    private string _prepaidExpense;

    public string PrepaidExpense
    {
        get => _prepaidExpense;
        set => this.RaiseAndSetIfChanged(ref _prepaidExpense, value);
    }

    private string _other;

    public string OtherData
    {
        get => _other;
        set => this.RaiseAndSetIfChanged(ref _other, value);
    }
    private Velraren? _velraren;
    public Velraren Velraren
    {
        get => _velraren;
        set => this.RaiseAndSetIfChanged(ref _velraren, value);
    }

    public Customer? DbCustomer { get; set; }
}
