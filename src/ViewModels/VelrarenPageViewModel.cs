using System;
using System.Collections.ObjectModel;
using NetTopologySuite.Geometries;
using VELRAREN.Helpers;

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

        /// <summary>
        /// The outline's vertices, which the page's editor shows and moves.
        /// </summary>
        public ObservableCollection<Point> Points { get; }

        public VelrarenPageViewModel(CustomerDataWindowViewModel parentVm)
        {
            ParentVm = parentVm ?? throw new ArgumentNullException(nameof(parentVm));
            Points = new(Velraren.PointsVelraren.Select(p => p.Vertex));
        }

        /// <summary>
        /// Stores the outline's vertices in place of the slab's stored ones, with its perimeter and
        /// area, and saves the customer.
        /// </summary>
        public void Save()
        {
            Velraren.PointsVelraren.Clear();
            foreach (var point in Points)
                Velraren.PointsVelraren.Add(new PointVelraren { Vertex = point });
            if (Outline.Measure(Points) is { } measure)
                (Velraren.Perimeter, Velraren.Square) = measure;
            ParentVm.Save();
        }
    }
