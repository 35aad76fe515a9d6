using System;

namespace VELRAREN.ViewModels;

using VELRAREN.Models;
using VELRAREN.Repository;
using VELRAREN.ModelsDto.Dto;

public class VelrarenPageViewModel : PageViewModelBase
    {
        public CustomerDataWindowViewModel ParentVm { get; }
        private CustomerDto Customer => ParentVm.Customer;
        /// <summary>
        /// The same Velraren instance the parent holds, so edits here are what the parent saves.
        /// </summary>
        public Velraren Velraren => ParentVm.Customer.Velraren;

        /// <summary>
        /// The only rib height choices offered.
        /// </summary>
        public int[] HeightRibs { get; } = new int[] { 200, 300 };

        public VelrarenPageViewModel(CustomerDataWindowViewModel parentVm)
        {
            ParentVm = parentVm ?? throw new ArgumentNullException(nameof(parentVm));
        }

        /// <summary>
        /// Has no body, so calling it changes nothing.
        /// </summary>
        public void Save()
        {
        }
    }
