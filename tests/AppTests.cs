using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using App15;
using GalsaNor.Services;
using Xam.Plugin.TabView;
using Xamarin.Forms;
using Xunit;
using static GalsaNor.Services.BLL;

public class AppTests
{
    // Sets up the platform stand-in and starts the store's stand-in server in this process on a free port.
    static AppTests()
    {
        // With the invariant culture the price is formatted with commas, so the expected "🛒
        // 1,250,000" holds on any machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Forms.Init();
        var port = FreePort();
        var url = "http://127.0.0.1:" + port;
        Environment.SetEnvironmentVariable("STORE_API_URL", url + "/Api/");
        new Thread(() => Assembly.Load("StoreApi").EntryPoint.Invoke(null, new object[] { new[] { "--urls", url } })) { IsBackground = true }.Start();
        // Polls a TCP connect until the server accepts, for up to 30 seconds.
        SpinWait.SpinUntil(() => { try { new TcpClient("127.0.0.1", port).Dispose(); return true; } catch (SocketException) { return false; } }, 30000);
    }

    static int FreePort()
    {
        // Port 0 lets the system pick a free port, and the listener is stopped at once so the
        // server can bind that number.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static IEnumerable<Element> Views(Element element) => element.LogicalChildren.SelectMany(Views).Prepend(element);

    // Creates the app's MainPage and shows it as a phone does when the app starts, then waits for its grid's list.
    static (MainPage page, CollectionView grid) Appear()
    {
        var page = (MainPage)new App().MainPage;
        var grid = Views(page).OfType<CollectionView>().Single();
        // Kept so the wait below can tell when appearing has put in a new list, since loading may
        // finish after SendAppearing returns.
        var empty = grid.ItemsSource;
        page.SendAppearing();
        Assert.True(SpinWait.SpinUntil(() => grid.ItemsSource != empty, 10000));
        return (page, grid);
    }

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

    [Fact]
    public void AppearingFillsGridWithFeaturedProductsFromStore()
    {
        var (_, grid) = Appear();
        Assert.Equal(new[] { 101m, 102m, 103m }, ((IEnumerable<HomePageViewModel>)grid.ItemsSource).Select(product => product.IdProduct));
    }

    [Fact]
    public void RefreshingThroughRefreshViewReloadsProducts()
    {
        var (page, grid) = Appear();
        var products = (ObservableCollection<HomePageViewModel>)grid.ItemsSource;
        var loaded = products.ToList();
        var changes = new List<NotifyCollectionChangedAction>();
        products.CollectionChanged += (sender, e) => changes.Add(e.Action);
        var refreshView = Views(page).OfType<RefreshView>().Single();
        refreshView.IsRefreshing = true;
        Assert.True(SpinWait.SpinUntil(() => !refreshView.IsRefreshing, 10000));
        Assert.False(page.IsRefreshing);
        Assert.Equal(loaded.Select(product => product.IdProduct), products.Select(product => product.IdProduct));
        // Same ids but none of the earlier items left: the same collection was cleared and filled
        // with new objects, as the first Reset and one Add per product show.
        Assert.Empty(products.Intersect(loaded));
        Assert.Equal(NotifyCollectionChangedAction.Reset, changes.First());
        Assert.Equal(loaded.Count, changes.Count(action => action == NotifyCollectionChangedAction.Add));
    }

    [Fact]
    public void CardButtonsAndEntryChangeQuantityInBag()
    {
        var (_, grid) = Appear();
        var products = (ObservableCollection<HomePageViewModel>)grid.ItemsSource;
        var cards = products.Select(product => Card(grid, product)).ToList();
        var buttons = Views(cards[0]).OfType<Button>().ToList();
        buttons[0].SendClicked();
        buttons[0].SendClicked();
        buttons[1].SendClicked();
        // Two adds and a remove on the first card leave 1, and the other cards are untouched.
        Assert.Equal(new[] { 1, 0, 0 }, products.Select(product => product.TedadBag));
        Assert.Equal("1", Views(cards[0]).OfType<Entry>().Single().Text);
        // A remove at 0 keeps the count at 0, and typed text reaches TedadBag through the Entry's
        // binding.
        Views(cards[1]).OfType<Button>().Last().SendClicked();
        Assert.Equal(0, products[1].TedadBag);
        Views(cards[1]).OfType<Entry>().Single().Text = "5";
        Assert.Equal(5, products[1].TedadBag);
    }

    // Fetches the products from another store than the stand-in, as BLL does from the store at storeUrl.
    static async Task<List<HomePageViewModel>> FetchFrom(string storeUrl)
    {
        var url = typeof(BLL).GetField("Url", BindingFlags.NonPublic | BindingFlags.Static);
        var standIn = url.GetValue(null);
        url.SetValue(null, storeUrl);
        try
        {
            return await GetListProductHomePageSelect(1);
        }
        finally
        {
            url.SetValue(null, standIn);
        }
    }

    [Fact]
    public async Task StoreThatDoesNotAnswerGivesEmptyList()
    {
        // Nothing is expected to listen on port 1, so the connection fails and the fetch should
        // give an empty list instead of throwing.
        Assert.Empty(await FetchFrom("http://127.0.0.1:1/Api/"));
    }

    [Fact]
    public async Task StoreThatAnswersNullGivesEmptyList()
    {
        var listener = new HttpListener();
        var port = FreePort();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        // Answers the first request with the JSON body null and closes the response.
        var answer = listener.GetContextAsync().ContinueWith(context => context.Result.Response.Close(Encoding.UTF8.GetBytes("null"), false));
        Assert.Empty(await FetchFrom($"http://127.0.0.1:{port}/Api/"));
        await answer;
        listener.Close();
    }
}
