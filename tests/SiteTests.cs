/*
 * Integration tests that drive the running site over HTTP the way a browser would, using one
 * client that does not follow redirects, so each test asserts on the Location header a handler
 * returns rather than on the page it leads to. Small helpers post form fields, sign up a fresh
 * random user and sign in as admin. Most tests start with SignUp, so their checks run against a
 * username no other test has touched. Sql checks stored rows through the sqlite3 command-line
 * tool, and the mail test reads the site's mail log.
 */
using System.Diagnostics;
using Xunit;

// Talks HTTP to the site that `./run test` serves, as a browser would.
public class SiteTests
{
    /// <summary>
    /// Turning off redirects keeps 3xx responses visible so Location can be read. The handler's
    /// default cookie container carries the session between requests in one test, and xUnit builds
    /// a new instance per test, so sessions do not cross tests.
    /// </summary>
    readonly HttpClient client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri("http://127.0.0.1:8080/") };

    /// <summary>
    /// Fields alternate name and value, and Chunk(2) pairs them, so ("a","1","b","2") posts
    /// a=1&amp;b=2. An odd count leaves a one-element chunk, and f[1] then throws.
    /// </summary>
    Task<HttpResponseMessage> Post(string path, params string[] fields) =>
        client.PostAsync(path, new FormUrlEncodedContent(fields.Chunk(2).Select(f => KeyValuePair.Create(f[0], f[1]))));

    /// <summary>
    /// Yields null when the response has no Location header, such as a plain 200 page, so an
    /// equality assert against a path fails.
    /// </summary>
    async Task<string> Location(Task<HttpResponseMessage> response) => (await response).Headers.Location?.ToString();

    async Task<string> SignUp()
    {
        // The "N" format gives 32 hex digits without hyphens, so the name is unique and also seeds
        // the email and the password.
        var name = "u" + Guid.NewGuid().ToString("N");
        // The password is "pw" plus the name, and later tests rebuild it the same way to sign in.
        Assert.Equal("/", await Location(Post("Account/SignUp1", "first", "Ann", "last", "Lee", "email", name + "@example.org", "username", name, "password", "pw" + name)));
        return name;
    }

    /// <summary>
    /// The session cookie this sets is what later admin-only requests in the same test depend on.
    /// </summary>
    Task<HttpResponseMessage> AdminSignIn() => Post("Admin/AdminValidate", "AEmail", "admin@salon.example", "APassword", "123");

    static string Sql(string query, string name)
    {
        // The database path climbs four folders from the test output folder into src. Binding
        // @name as a sqlite parameter lets queries use it without pasting it into the SQL text.
        var start = new ProcessStartInfo("sqlite3", [Path.GetFullPath("../../../../src/App_Data/Database1.sqlite", AppContext.BaseDirectory), ".parameter set @name " + name, query]) { RedirectStandardOutput = true };
        using var process = Process.Start(start);
        // sqlite3 separates columns with "|", which is why a stored booking reads
        // "555-0100|10:30". Trim drops the trailing newline, so no rows gives "".
        return process.StandardOutput.ReadToEnd().Trim();
    }

    [Fact]
    public async Task Pages_show_their_forms()
    {
        // Each value holds space-separated fragments that must all appear in the page, so a
        // fragment can never contain a space.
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
        Assert.Equal("/Admin/AdminLogin", await Location(Post("Admin/AdminValidate", "AEmail", "admin@salon.example", "APassword", "1234")));
        Assert.Equal("/Admin/AdminLogin", await Location(client.GetAsync("Admin/AdminTableView")));
        Assert.Equal("/Admin/AdminTableView", await Location(AdminSignIn()));
        // This redirect is checked without signing in.
        Assert.Equal("/Home/Index", await Location(client.GetAsync("Account/wrap")));
    }

    [Fact]
    public async Task Signed_up_user_is_in_admin_table()
    {
        var name = await SignUp();
        await AdminSignIn();
        Assert.Contains($"<td>{name}</td>", await client.GetStringAsync("Admin/AdminTableView"));
    }

    [Fact]
    public async Task Sign_in_needs_the_right_password_and_then_skips_login()
    {
        var name = await SignUp();
        // A wrong password sends the user to "/" and the login form still shows. After a correct
        // sign-in, Login itself redirects to Home/Index.
        Assert.Equal("/", await Location(Post("Account/SignIn", "username", name, "password", "wrong")));
        Assert.Contains("/Account/SignIn", await client.GetStringAsync("Account/Login"));
        Assert.Equal("/Home/Index", await Location(Post("Account/SignIn", "username", name, "password", "pw" + name)));
        Assert.Equal("/Home/Index", await Location(client.GetAsync("Account/Login")));
    }

    [Fact]
    public async Task Logout_shows_the_login_form_again()
    {
        var name = await SignUp();
        await Post("Account/SignIn", "username", name, "password", "pw" + name);
        Assert.Equal("/", await Location(client.GetAsync("Account/Logout")));
        Assert.Contains("/Account/SignIn", await client.GetStringAsync("Account/Login"));
    }

    [Fact]
    public async Task Validate_checks_the_pair()
    {
        var name = await SignUp();
        Assert.Equal("/home/Index", await Location(Post("Account/Validate", "username", name, "password", "pw" + name)));
        Assert.Equal("/", await Location(Post("Account/Validate", "username", name, "password", "wrong")));
    }

    [Fact]
    public async Task User_checks_answer_json_to_post_only()
    {
        var name = await SignUp();
        // Both checks answer 401 until an admin session exists.
        Assert.Equal(401, (int)(await Post("Account/Validatetheuser", "username", name)).StatusCode);
        Assert.Equal(401, (int)(await Post("Account/Validatetheuser1")).StatusCode);
        await AdminSignIn();
        Assert.Equal($"[\"{name} pw{name}\"]", await (await Post("Account/Validatetheuser", "username", name)).Content.ReadAsStringAsync());
        Assert.Equal(500, (int)(await client.GetAsync("Account/Validatetheuser?username=" + name)).StatusCode);
        // The second route lists every user, so only this user's entry is searched for.
        Assert.Contains($"\"{name} pw{name}\"", await (await Post("Account/Validatetheuser1")).Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task Booking_is_stored_under_the_user_id()
    {
        var name = await SignUp();
        Assert.Equal("/Home/Index", await Location(Post("Account/Booking", "username", name, "contact", "555-0100", "time", "10:30")));
        Assert.Equal("555-0100|10:30", Sql("select ContactNo, Time from Info join User on UId = Id where UserName = @name", name));
        // An unknown username makes the booking fail with 500, and the next query confirms that no
        // Info row was stored with UId 0.
        Assert.Equal(500, (int)(await Post("Account/Booking", "username", "nobody" + name, "contact", "1", "time", "2")).StatusCode);
        Assert.Equal("", Sql("select * from Info where UId = 0", name));
    }

    [Fact]
    public async Task Contact_form_mails_the_message()
    {
        var text = "Hello " + Guid.NewGuid();
        Assert.Equal("/", await Location(Post("Account/SendMail", "EName", "Bob", "EEmail", "bob@example.org", "EPhone", "555", "Emessage", text)));
        var log = File.ReadAllText(Path.GetFullPath("../../../../logs/mail.log", AppContext.BaseDirectory));
        // LastIndexOf picks the newest message, so mails from earlier runs in the log are ignored.
        // If the marker is missing, the index is -1 and the slice throws.
        var mail = log[log.LastIndexOf("MESSAGE FOLLOWS")..];
        Assert.All(["Subject: Message via My Site from Bob", "From: bob@example.org", "To: me@domain.com", "Cc: copy@domain.com", text], part => Assert.Contains(part, mail));
    }
}
