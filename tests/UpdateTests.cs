using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The toy's firmware update, from the splash's settings past the age gate, with the vendor's host stood
/// in for by the firmware server, started here and reached through https_proxy, trusted through SSL_CERT_FILE,
/// as the player reaches it.
/// </summary>
public class UpdateTests : IDisposable
{
	private static readonly int _PORT = _freePort();

	private readonly IWebProxy _proxy = System.Net.Http.HttpClient.DefaultProxy;
	private readonly string _folder = Path.Combine(Path.GetTempPath(), "kitchen-firmware-" + Guid.NewGuid().ToString("N"));
	private readonly FirmwareServer.Server _server;

	public UpdateTests()
	{
		Directory.CreateDirectory(_folder);
		_server = new FirmwareServer.Server(_folder, _PORT);
		_server.Start();
		// as https_proxy points the player at it; HttpClient reads that variable once a process, so it is set here directly
		System.Net.Http.HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + _PORT, true);
		// .NET reads SSL_CERT_FILE from the process's own environment, which Environment.SetEnvironmentVariable leaves alone
		setenv("SSL_CERT_FILE", _server.certificateFile, 1);
	}

	[DllImport("libc")]
	private static extern int setenv(string name, string value, int overwrite);

	public void Dispose()
	{
		_server.Stop();
		System.Net.Http.HttpClient.DefaultProxy = _proxy;
		Directory.Delete(_folder, true);
	}

	[Theory]
	[InlineData("1.0.0", "1.0.0", "no_new_updates")]
	[InlineData("1.0.0", "1.1.0", "download_firmware")]
	[InlineData("1.9.0", "1.10.0", "download_firmware")]
	public void CheckOffersOnlyANewerHostedVersion(string toy, string hosted, string offer)
	{
		_host(hosted);
		_openUpdate(toy);
		Assert.Contains(Host.Texts(), t => t.text == toy);

		_tapUpdateUntil(offer);
		Assert.Equal(offer == "download_firmware", Host.Texts().Any(t => t.text == "update_available " + hosted));
	}

	[Fact]
	public void DownloadErrorsOpenTheUpdateErrorAndOkClosesIt()
	{
		_host("1.1.0");
		_openUpdate();
		_tapUpdateUntil("download_firmware");
		File.Delete(Path.Combine(_folder, "kitchen.bin"));
		_tapUpdateUntil(null, () => Host.Screen<ScreenUpdateError>() != null);
		Assert.NotNull(Host.Screen<ScreenUpdateError>());
		_tapOk();
		Assert.Null(Host.Screen<ScreenUpdateError>());

		_server.Stop();
		Host.Tap("ButtonBack");
		_tapUpdateUntil(null, () => Host.Screen<ScreenUpdateError>() != null);
		Assert.NotNull(Host.Screen<ScreenUpdateError>());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void InstallFinishesWhenTheToyComesBackWithTheHostedVersion(bool matching)
	{
		_host("1.1.0");
		_openUpdate();
		_tapUpdateUntil("download_firmware");
		if (!matching)
			_host("1.0.5"); // the file downloaded now carries another version than the one offered
		_tapUpdateUntil("install_now");
		Assert.Equal(100, SoltaRa.instance.getInt(CLOUD.INT_PERCENT_DOWNLOAD));

		Host.Tap("ButtonUpdate");
		Host.Seconds(2);
		Assert.Equal(100, SoltaRa.instance.getInt(CLOUD.INT_PERCENT_SEND_FILE));
		Assert.True(Host.toy.connected);
		Assert.Equal(matching ? "1.1.0" : "1.0.5", Host.toy.firmwareVersion);
		Assert.Equal(!matching, Host.Screen<ScreenUpdateError>() != null);
		Assert.NotNull(Host.Screen<ScreenUpdate>());
		if (matching)
		{
			Assert.Equal("ok", _buttonText());
			Assert.Contains(Host.Texts(), t => t.text == "update_success");
			Assert.Contains(Host.Texts(), t => t.text == "1.1.0");
		}
	}

	/// <summary>The firmware file the server holds, with its version on the first line.</summary>
	private void _host(string version)
	{
		File.WriteAllText(Path.Combine(_folder, "kitchen.bin"), "VERSION " + version + "\n" + new string('#', 4096));
	}

	private static void _openUpdate(string toyVersion = "1.0.0")
	{
		AppTests.BootToSplash();
		Host.toy.firmwareVersion = toyVersion;
		Host.Tap("ButtonNavigationSettings");
		Host.Seconds(2);
		foreach (int digit in Host.AgeGateDigits())
			Host.TapAgeGateDigit(digit);
		Host.Seconds(2);
		Assert.NotNull(Host.Screen<ScreenUpdate>());
	}

	private static string _buttonText()
	{
		return Host.Texts().First(t => t.transform.parent.name == "ButtonUpdate").text;
	}

	/// <summary>Taps the update button, then runs frames until it offers the next step: the server answers on the wall clock.</summary>
	private static void _tapUpdateUntil(string offer, Func<bool> done = null)
	{
		Host.Tap("ButtonUpdate");
		Stopwatch clock = Stopwatch.StartNew();
		while (!(done != null ? done() : _buttonText() == offer) && clock.Elapsed.TotalSeconds < 10)
		{
			Engine.Frame();
			Thread.Sleep(1);
		}
		Host.Seconds(0.5f);
		if (offer != null)
			Assert.Equal(offer, _buttonText());
	}

	private static void _tapOk()
	{
		Host.Seconds(1);
		Host.Tap(Host.Texts().First(t => t.text == "ok").transform.parent.position);
		Host.Seconds(1);
	}

	private static int _freePort()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}
}
