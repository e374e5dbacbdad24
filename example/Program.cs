// Does the phone host's part, which no platform can do here: starts App15 as a phone does, prints what
// MainPage shows in place of a screen, and reads typed lines as the user's taps.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using App15;
using Xamarin.Forms;
using static GalsaNor.Services.BLL;

Forms.Init();
var page = new App().MainPage;
var grid = Views(page).OfType<CollectionView>().Single();
var cards = new List<View>();
var shown = new SemaphoreSlim(0);
grid.PropertyChanged += (sender, e) =>
{
    if (e.PropertyName == nameof(grid.ItemsSource))
        Show();
};
// A pull on the grid sets its RefreshView's IsRefreshing, as the platform does; the products loaded
// again are shown when it goes back to false.
var refreshView = Views(page).OfType<RefreshView>().Single();
refreshView.PropertyChanged += (sender, e) =>
{
    if (e.PropertyName == nameof(refreshView.IsRefreshing))
        if (refreshView.IsRefreshing)
            Console.WriteLine("(refreshing)");
        else
            Show();
};
page.SendAppearing();
shown.Wait();
string line;
while ((line = Console.ReadLine()) != null && line != "quit")
{
    var words = line.Split(' ', 3);
    var index = words.Length > 1 ? int.Parse(words[1]) - 1 : 0;
    switch (words[0])
    {
        case "add":
        case "remove":
            Views(cards[index]).OfType<Button>().ElementAt(words[0] == "add" ? 0 : 1).SendClicked();
            Print(index);
            break;
        case "type":
            Views(cards[index]).OfType<Entry>().Single().Text = words[2];
            Print(index);
            break;
        case "refresh":
            refreshView.IsRefreshing = true;
            shown.Wait();
            break;
    }
}

// Prints the tab header, then a card for each product of the grid's list, made from its ItemTemplate.
void Show()
{
    cards = ((IEnumerable<HomePageViewModel>)grid.ItemsSource).Select(product =>
    {
        var card = (View)grid.ItemTemplate.CreateContent();
        card.BindingContext = product;
        return card;
    }).ToList();
    Console.WriteLine("\n" + string.Join(" | ", Texts(page)));
    if (cards.Count == 0)
        Console.WriteLine(((Label)grid.EmptyView).Text);
    for (int i = 0; i < cards.Count; i++)
        Print(i);
    shown.Release();
}

void Print(int index) => Console.WriteLine($"{index + 1}. " + string.Join(" | ", Texts(cards[index])));

// The texts that an element's views show, in order, leaving out the grid.
static IEnumerable<string> Texts(Element element) => element switch
{
    CollectionView => Enumerable.Empty<string>(),
    Label label => new[] { label.Text },
    Image image => new[] { Source(image.Source) },
    Entry entry => new[] { $"[{entry.Text}]" },
    Button button => new[] { $"({Source(button.ImageSource)})" },
    _ => element.LogicalChildren.SelectMany(Texts),
};

static string Source(ImageSource source) => source switch
{
    FileImageSource file => file.File,
    UriImageSource uri => uri.Uri.ToString(),
    _ => "",
};

static IEnumerable<Element> Views(Element element) => element.LogicalChildren.SelectMany(Views).Prepend(element);
