/*
 * Xamarin.Forms entry point: the constructor loads the XAML-declared resources, then sets a new
 * MainPage as the root page; the lifecycle hooks do nothing.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App15
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            MainPage = new MainPage();
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
