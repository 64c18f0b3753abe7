/*
 * Checks how the game applies settings from a URL saved in the prefs. A local HttpListener serves
 * an edited copy of the shipped settings, a port with no listener shows the fallback, and a
 * comma-decimal culture shows the shipped numbers still parse. Each test starts the host through
 * RunJobsTests and reads values back from the game's singletons.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

public class SettingsDownloadTests
{
	static int FreePort()
	{
		// Binding port 0 lets the system pick a free port, which is read and then released.
		// Nothing listens there afterward unless a test starts a listener.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	// A player saved the URL in an earlier session; the next start reads it back from the prefs file.
	static GameHost StartWithSavedUrl(string url)
	{
		return RunJobsTests.Start(RunJobsTests.Prefs("s\tSettingsUrl\t" + url + "\n"));
	}

	[Fact]
	public void SavedUrlOnThisMachineAppliesTheDownloadedSettingsAtTheNextStart()
	{
		// Raises start_speed from 12 to 17 and bonus_meter_fill_amount from 20 to 35, so the
		// asserts can tell the served file from the shipped one.
		string served = File.ReadAllText(LoadingScene.SettingsPath).Replace("start_speed=\"12\"", "start_speed=\"17\"").Replace("bonus_meter_fill_amount=\"20\"", "bonus_meter_fill_amount=\"35\"");
		int port = FreePort();
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Thread server = new Thread(delegate ()
		{
			try
			{
				// Every request gets the same body. Stopping the listener makes GetContext throw,
				// and the catch then ends the thread.
				while (listener.IsListening)
				{
					HttpListenerContext c = listener.GetContext();
					byte[] body = Encoding.UTF8.GetBytes(served);
					c.Response.ContentType = "text/xml";
					c.Response.OutputStream.Write(body, 0, body.Length);
					c.Response.Close();
				}
			}
			catch (Exception) { }
		});
		server.IsBackground = true;
		server.Start();
		try
		{
			GameHost host = StartWithSavedUrl("http://127.0.0.1:" + port + "/settings.xml");
			host.Execute("wait 5");

			Assert.Contains("menu: MainMenu", host.Show());
			Assert.Equal(17f, GameManager.Instance.PlayerController.startSpeed);
			Assert.Equal(35, BonusMeter.Instance.MeterMaxValue);
		}
		finally
		{
			listener.Stop();
			listener.Close();
		}
	}

	[Fact]
	public void FailingUrlFallsBackToTheShippedSettings()
	{
		// Nothing listens on the fresh port, so the download fails and the shipped values 12 and
		// 20 stay.
		GameHost host = StartWithSavedUrl("http://127.0.0.1:" + FreePort() + "/settings.xml");
		host.Execute("wait 5");

		string screen = host.Show();
		Assert.Contains("loading: closed", screen);
		Assert.Contains("menu: MainMenu", screen);
		Assert.Equal(12f, GameManager.Instance.PlayerController.startSpeed);
		Assert.Equal(20, BonusMeter.Instance.MeterMaxValue);
	}

	[Fact]
	public void ShippedSettingsReadTheSameOnADeviceWithCommaDecimals()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE writes decimals with a comma. The finally block restores the culture so later code
		// sees the old one.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			RunJobsTests.Start(RunJobsTests.Prefs());
			Assert.Equal(0.0005f, GameManager.Instance.PlayerController.Acceleration);
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
	}
}
