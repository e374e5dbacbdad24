// Stand-in for the store's web API, which can't be reached here. On each request it reads products.json
// and answers with the products whose IdProductHomePageType is the request's IdType.
using System.Text.Json.Nodes;

var app = WebApplication.Create(args);
app.MapPost("/Api/GetListProductHomePageSelect", (Request request) =>
    JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "products.json")))!.AsArray()
        .Where(product => (int)product!["IdProductHomePageType"]! == request.IdType));
app.Run();

record Request(int IdType);
