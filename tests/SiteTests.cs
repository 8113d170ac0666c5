using Xunit;

// Talks HTTP to the site that `./run test` serves, as a browser would.
public class SiteTests
{
    readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri("http://127.0.0.1:8080/") };

    Task<HttpResponseMessage> Post(string path, params string[] fields) =>
        client.PostAsync(path, new FormUrlEncodedContent(fields.Chunk(2).Select(f => KeyValuePair.Create(f[0], f[1]))));

    async Task<string> Location(Task<HttpResponseMessage> response) => (await response).Headers.Location?.ToString();

    [Fact]
    public async Task Pages_show_their_forms()
    {
        var pages = new Dictionary<string, string>
        {
            ["Account/Login"] = "/Account/SignIn name=\"username\" name=\"password\" /Account/SignUp",
            ["Account/SignUp"] = "/Account/SignUp1 name=\"first\" name=\"last\" name=\"email\" name=\"username\" name=\"password\"",
            ["Account/Booking"] = "/Account/Booking name=\"username\" name=\"contact\" name=\"time\"",
            ["Account/Contact"] = "/Account/SendMail name=\"EName\" name=\"EEmail\" name=\"EPhone\" name=\"Emessage\"",
            ["Admin/AdminLogin"] = "/Admin/AdminValidate name=\"AEmail\" name=\"APassword\"",
            ["Home/Index"] = "/Account/Booking /Account/Contact /Account/Logout",
            ["Account/Index"] = "<h2>",
            ["Account/Panel"] = "<h2>",
        };
        foreach (var (page, parts) in pages)
        {
            var html = await client.GetStringAsync(page);
            Assert.All(parts.Split(' '), part => Assert.Contains(part, html));
        }
    }

    [Fact]
    public async Task Admin_and_wrap_redirect()
    {
        Assert.Equal("/Admin/AdminLogin", await Location(client.GetAsync("Admin")));
        Assert.Equal("/Admin/AdminTableView", await Location(Post("Admin/AdminValidate", "AEmail", "admin@salon.example", "APassword", "123")));
        Assert.Equal("/Admin/AdminLogin", await Location(Post("Admin/AdminValidate", "AEmail", "admin@salon.example", "APassword", "1234")));
        Assert.Equal("/Home/Index", await Location(client.GetAsync("Account/wrap")));
    }
}
