// Stand-in for the educational satellite kit (a device, not rebuilt): a small HTTP server that
// answers what EduControl sends over Wi-Fi, written from what the program sends and reads.
//   dotnet run --project stubs/KitStandIn -- --port 8080 [--modules sun,camera,payload]
// Every reply is the kit's state as JSON. A command answers StartCommand at once; later pings
// report CommandIsDone, or CommandIsFailed where the command can't be done, once the command's
// time has passed. The kit's camera is this server too (/control, /capture).
using System.Net;
using System.Text;
using System.Text.Json;

var port = 8080;
var modules = "sun,camera,payload";
for (int i = 0; i + 1 < args.Length; i++)
{
    if (args[i] == "--port") port = int.Parse(args[i + 1]);
    if (args[i] == "--modules") modules = args[i + 1];
}

var kit = new Kit(modules.Split(',', StringSplitOptions.RemoveEmptyEntries));
var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"Kit stand-in on http://127.0.0.1:{port}/ with modules: {modules}");

while (true)
{
    var context = await listener.GetContextAsync();
    try
    {
        var (contentType, body) = kit.Answer(context.Request.Url!, context.Request.Url!.Authority);
        context.Response.ContentType = contentType;
        await context.Response.OutputStream.WriteAsync(body);
    }
    catch (Exception e)
    {
        context.Response.StatusCode = (int)HttpStatusCode.NotFound;
        Console.WriteLine($"{context.Request.Url}: {e.Message}");
    }
    context.Response.Close();
}

class Kit(string[] modules)
{
    // The numbers are those of EduControl.Models.CurrentState.
    const int StartCommand = 1, CommandIsDone = 2, CommandIsFailed = 3;

    readonly object gate = new();
    readonly DateTime born = DateTime.UtcNow;
    int state = CommandIsDone;
    int outcome = CommandIsDone;
    DateTime finishes = DateTime.MinValue;
    bool panelsOpen;
    string camIP = "";
    string name = "";

    public (string, byte[]) Answer(Uri url, string authority)
    {
        var path = url.AbsolutePath.Trim('/');
        var query = System.Web.HttpUtility.ParseQueryString(url.Query);
        lock (gate)
        {
            if (path == "capture") return ("image/bmp", Photo());
            if (path == "control") return ("text/plain", Array.Empty<byte>());
            if (path == "setname")
            {
                name = query["name"] ?? "";
                Console.WriteLine($"access point name: {name}");
            }
            else if (path != "get/ping") Start(path, query, authority);

            if (state == StartCommand && DateTime.UtcNow >= finishes) state = outcome;
            return ("application/json", JsonSerializer.SerializeToUtf8Bytes(State()));
        }
    }

    void Start(string command, System.Collections.Specialized.NameValueCollection query, string authority)
    {
        var module = command.Split('/')[0];
        if (module != "sun" && module != "camera" && module != "timer") throw new ArgumentException("no such command");
        var seconds = module == "timer" ? int.Parse(query["time"] ?? "0") : 0.5;
        // Only asking after a module that is not connected fails; the rest do nothing without it.
        var connected = modules.Contains(module);
        var done = connected || !command.EndsWith("isconnect");
        if (connected && command == "sun/open") panelsOpen = true;
        if (connected && command == "sun/close") panelsOpen = false;
        if (connected && command == "camera/takePhoto") camIP = authority;
        Console.WriteLine($"{command}: {(done ? "done" : "failed")} in {seconds} s");
        state = StartCommand;
        outcome = done ? CommandIsDone : CommandIsFailed;
        finishes = DateTime.UtcNow.AddSeconds(seconds);
    }

    // Two panels at right angles on a kit that turns once a minute; closed panels read zero.
    (int, int) Readings()
    {
        if (!panelsOpen) return (0, 0);
        var angle = (DateTime.UtcNow - born).TotalSeconds / 60 * 2 * Math.PI;
        return ((int)(1000 * Math.Max(0, Math.Cos(angle))), (int)(1000 * Math.Max(0, Math.Sin(angle))));
    }

    object State()
    {
        var (sunA, sunB) = Readings();
        return new
        {
            currentState = state,
            currentCommand = 0,
            sunA,
            sunB,
            camIP,
            isCamConnect = modules.Contains("camera"),
            isSunModuleConnect = modules.Contains("sun"),
            isPayloadModuleConnect = modules.Contains("payload"),
        };
    }

    // A 160x120 picture of what the camera sees: the light on the panels as a shade of blue,
    // with a band that moves as the kit turns.
    byte[] Photo()
    {
        const int width = 160, height = 120;
        var (sunA, sunB) = Readings();
        var band = (int)((DateTime.UtcNow - born).TotalSeconds * 10 % width);
        var pixels = width * height * 4;
        var bmp = new byte[54 + pixels];
        var header = new BinaryWriter(new MemoryStream(bmp));
        header.Write((byte)'B'); header.Write((byte)'M'); header.Write(bmp.Length); header.Write(0); header.Write(54);
        header.Write(40); header.Write(width); header.Write(height); header.Write((short)1); header.Write((short)32);
        header.Write(0); header.Write(pixels); header.Write(2835); header.Write(2835); header.Write(0); header.Write(0);
        for (int y = 0; y < height; y++)
            for (int x = 0; x < width; x++)
            {
                var p = 54 + (y * width + x) * 4;
                bmp[p] = (byte)(55 + 200 * (sunA + sunB) / 2000);
                bmp[p + 1] = (byte)(Math.Abs(x - band) < 8 ? 220 : 2 * y);
                bmp[p + 2] = (byte)(x + y);
                bmp[p + 3] = 255;
            }
        return bmp;
    }
}
