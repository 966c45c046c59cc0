// STAND-IN for the vendor's version-check service, which can't be had here. It serves, on
// 127.0.0.1 and the port given to it, what JaldeNia.Version.VersionChecker reads, computed from a
// data file of releases:
//   <releases product="migrationtool"><release version="1.7" date="2026-11-02">notes</release>...</releases>
// A request for /checkversion/{product}-{version} is answered with
//   <versioninfo latest="..."><release .../>...</versioninfo>
// holding the releases newer than {version}, newest first. Run: mono VersionService.exe PORT FILE
using System.Net;
using System.Text;
using System.Xml.Linq;
using JaldeNia.Version;

public class VersionService
{
	private readonly HttpListener _listener = new HttpListener();
	private readonly string _dataFile;

	public VersionService(int port, string dataFile)
	{
		_dataFile = dataFile;
		_listener.Prefixes.Add($"http://127.0.0.1:{port}/");
	}

	public void Start()
	{
		_listener.Start();
		Task.Run(async () =>
		{
			while (_listener.IsListening)
			{
				HttpListenerContext context;
				try { context = await _listener.GetContextAsync(); }
				catch (Exception) { return; }
				Answer(context);
			}
		});
	}

	public void Stop() => _listener.Close();

	private void Answer(HttpListenerContext context)
	{
		var request = context.Request.Url.Segments.Last();
		var dash = request.LastIndexOf('-');
		var releases = XElement.Load(_dataFile);
		if (dash < 0 || Uri.UnescapeDataString(request.Substring(0, dash)) != (string)releases.Attribute("product"))
		{
			context.Response.StatusCode = 404;
			context.Response.Close();
			return;
		}

		var runningVersion = Uri.UnescapeDataString(request.Substring(dash + 1));
		var all = releases.Elements("release").ToList();
		all.Sort((a, b) => VersionComparer.CompareVersions((string)b.Attribute("version"), (string)a.Attribute("version")));
		var answer = new XElement("versioninfo",
			new XAttribute("latest", all.Select(r => (string)r.Attribute("version")).FirstOrDefault() ?? runningVersion),
			all.Where(r => VersionComparer.CompareVersions((string)r.Attribute("version"), runningVersion) > 0));
		var body = Encoding.UTF8.GetBytes(answer.ToString());
		context.Response.ContentType = "text/xml; charset=utf-8";
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}

	public static void Main(string[] args)
	{
		var service = new VersionService(int.Parse(args[0]), args[1]);
		service.Start();
		Console.WriteLine($"Version service on http://127.0.0.1:{args[0]}/checkversion/ - Enter stops it.");
		Console.ReadLine();
		service.Stop();
	}
}
