using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using App15;
using Xam.Plugin.TabView;
using Xamarin.Forms;
using Xunit;
using static GalsaNor.Services.BLL;

public class AppTests
{
    static AppTests()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Forms.Init();
    }

    static IEnumerable<Element> Views(Element element) => element.LogicalChildren.SelectMany(Views).Prepend(element);

    static View Card(CollectionView grid, HomePageViewModel product)
    {
        var card = (View)grid.ItemTemplate.CreateContent();
        card.BindingContext = product;
        return card;
    }

    [Fact]
    public void AppShowsFeaturedProductsTabWithProductCards()
    {
        var page = Assert.IsType<MainPage>(new App().MainPage);
        var tab = Assert.Single(page.FindByName<TabViewControl>("theTabView").ItemSource);
        Assert.Equal("محصولات برجسته", tab.HeaderText);
        var grid = Views(tab.Content).OfType<CollectionView>().Single();
        var card = Card(grid, new HomePageViewModel { NameEn = "Desk Lamp", TotalPrice = 1250000 });
        Assert.Equal(new[] { "Desk Lamp", "🛒 1,250,000" }, Views(card).OfType<Label>().Select(label => label.Text));
    }
}
