/*
 * Fetches home-page products from a remote store API and exposes each one as a bindable view
 * model. GetListProductHomePageSelect posts the product type id and an empty customer id as JSON,
 * then deserializes the reply into HomePageViewModel items. It returns an empty list when there is
 * no internet, when the status is not a success, or when an exception is thrown. Of the view
 * model's properties, only TedadBag raises PropertyChanged, so bindings to the other properties do
 * not refresh when they change.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace GalsaNor.Services
{
    public class BLL
    {
        /// <summary>
        /// The base address comes from the STORE_API_URL environment variable when it is set, and
        /// from the fallback otherwise. Endpoint names are appended directly, so the base must end
        /// with a slash.
        /// </summary>
        private static string Url = Environment.GetEnvironmentVariable("STORE_API_URL") ?? "https://www.store-api.example/Api/";
        public static async Task<List<HomePageViewModel>> GetListProductHomePageSelect(int IdType = 0)
        {
            // Guid.Empty is the customer id sent with every request.
            var IdCustomer = Guid.Empty;
            var mdl = new List<HomePageViewModel>();

            // Without internet access the request is skipped and the empty list is returned, so
            // callers never receive null.
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                return mdl;

            try
            {
                var payload = new { IdType = IdType, IdCustomer = IdCustomer };
                var data = new StringContent(JsonConvert.SerializeObject(payload), Encoding.UTF8, "application/json");
                // A client is created and disposed on each call, and the timeout lets a single
                // request run for up to 90 minutes.
                using var client = new HttpClient() { Timeout = TimeSpan.FromMinutes(90) };

                using var response = await client.PostAsync(Url + "GetListProductHomePageSelect", data);
                if (response.IsSuccessStatusCode)
                {
                    string result = await response.Content.ReadAsStringAsync();
                    // A body of the JSON literal null deserializes to null; the empty list is kept then.
                    mdl = JsonConvert.DeserializeObject<List<HomePageViewModel>>(result) ?? mdl;
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, and the caller gets the empty list.
                Debug.WriteLine("\tERROR {0}", ex.Message);
            }
            return mdl;
        }




        public class HomePageViewModel : INotifyPropertyChanged
        {

            private int tedadBag;

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// The null check skips raising the event when nothing is subscribed. CallerMemberName
            /// supplies the calling property's name.
            /// </summary>
            void onPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            public HomePageViewModel()
            {
                // Assigning through the property raises PropertyChanged during construction,
                // before any handler can be attached.
                TedadBag = 0;
            }
            public decimal Inventory { get; set; }
            public int MaxSelect { get; set; }
            public string NameFa { get; set; }
            public string NameEn { get; set; }
            public string NameEnSlug { get; set; }
            public string ImageName { get; set; }
            public string Title { get; set; }
            public string Alt { get; set; }
            public decimal? TotalPrice { get; set; }
            public int IdTypeDisplay { get; set; }
            public long ValueDisplay { get; set; }
            public long TotalPriceDisplay { get; set; }
            public int Rating { get; set; }
            public int IdProductHomePageType { get; set; }
            public bool IsNewProduct { get; set; }
            public bool IsAuction { get; set; }
            public bool IsSpecial { get; set; }
            public decimal IdProduct { get; set; }
            public decimal IdProductInventory { get; set; }
            public int TedadBag
            {
                get => tedadBag;
                set
                {
                    tedadBag = value;
                    onPropertyChanged();
                }
            }

        }


    }


}
