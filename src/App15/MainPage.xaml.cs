/*
 * Shows a list of home-page products fetched from BLL and lets the user change each product's
 * TedadBag count. Model holds the loaded items and is also set as the BindingContext. OnAppearing
 * and the refresh command reload it with the same query argument. The add and remove commands find
 * an item by IdProduct and change its count.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using GalsaNor.Services;
using static GalsaNor.Services.BLL;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace App15
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [DesignTimeVisible(false)]
    public partial class MainPage : ContentPage
    {
        ObservableCollection<HomePageViewModel> Model;

        public MainPage()
        {
            // Set before InitializeComponent, so that the XAML's bindings to them read the commands.
            RefreshCommand = new Command(ExecuteRefreshCommand);
            AddCommand = new Command<decimal>(ExecuteAddCommand);
            RemoveCommand = new Command<decimal>(ExecuteRemoveCommand);
            InitializeComponent();
            // Starts with an empty list, so the page shows nothing until OnAppearing finishes
            // loading.
            BindingContext = Model = new ObservableCollection<HomePageViewModel>();
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            var list = await BLL.GetListProductHomePageSelect(1);
            // Replaces the collection with a new one on every appearance, rather than refilling
            // the old one as the refresh command does.
            BindingContext = Model = new ObservableCollection<HomePageViewModel>(list);
        }

        public ICommand RefreshCommand { get; }
        public ICommand AddCommand { get; }
        public ICommand RemoveCommand { get; }
        private bool isRefreshing;
        public bool IsRefreshing
        {
            get
            {
                return isRefreshing;
            }
            set
            {
                isRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
            }
        }

        private async void ExecuteRefreshCommand()
        {
            // Refills the existing collection in place, so the current binding sees each change.
            Model.Clear();
            var list =await BLL.GetListProductHomePageSelect(1);
            foreach (var product in list)
                Model.Add(product);
            // Raises PropertyChanged, so a bound refresh indicator can stop spinning.
            IsRefreshing = false;
        }

        private void ExecuteAddCommand(decimal IdProduct)
        {
            // The id must match an item in Model.
            Model.FirstOrDefault(m => m.IdProduct == IdProduct).TedadBag++;
        }

        private void ExecuteRemoveCommand(decimal IdProduct)
        {
            var product = Model.FirstOrDefault(m => m.IdProduct == IdProduct);
            // Keeps the count at zero or above: for example, 2 becomes 1, and 0 stays 0.
            if (product.TedadBag > 0)
                product.TedadBag--;
        }
    }
}
