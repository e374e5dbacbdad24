// Stand-in for Xam.Plugin.TabView (not served here), with only the members that MainPage.xaml uses:
// a header strip with each tab's HeaderText, the selected (first) tab underlined, and its Content below,
// inside this view's own Content so that it inherits the page's BindingContext.
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Xam.Plugin.TabView
{
    public class TabItem
    {
        public string HeaderText { get; set; }
        public View Content { get; set; }
    }

    public class TabViewControl : ContentView
    {
        public Color HeaderBackgroundColor { get; set; }
        public Color HeaderSelectionUnderlineColor { get; set; }
        public ObservableCollection<TabItem> ItemSource { get; } = new ObservableCollection<TabItem>();

        public TabViewControl()
        {
            ItemSource.CollectionChanged += (sender, e) =>
            {
                var header = new StackLayout { Orientation = StackOrientation.Horizontal, BackgroundColor = HeaderBackgroundColor };
                foreach (var tab in ItemSource)
                    header.Children.Add(new StackLayout
                    {
                        Children =
                        {
                            new Label { Text = tab.HeaderText },
                            new BoxView { HeightRequest = 2, Color = tab == ItemSource[0] ? HeaderSelectionUnderlineColor : Color.Transparent }
                        }
                    });
                Content = new StackLayout { Children = { header, ItemSource[0].Content } };
            };
        }
    }
}
