/*
 * Serves config files from an HttpListener on a free loopback port and points the config host at
 * it through WWW_REDIRECT. A background thread answers each request from the files dictionary by
 * path, with 404 and an empty body when the path is absent. fetch swaps the files, starts
 * getAllConf and runs frames with short real sleeps until huaweiConfigs leaves -2 or 8 s pass;
 * Dispose stops the listener, ending that thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// RemoteJSONHelper against a config server that the test runs on this machine.
/// </summary>
public class RemoteConfigTests : GameTest, IDisposable
{
	private readonly HttpListener server = new HttpListener();
	private readonly Dictionary<string, string> files = new Dictionary<string, string>();

	public RemoteConfigTests()
	{
		// Port 0 lets the system pick a free port; the probe is stopped so the HttpListener can
		// take it.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		new Thread(serve) { IsBackground = true }.Start();
		Environment.SetEnvironmentVariable("WWW_REDIRECT", "https://config.example=http://127.0.0.1:" + port);
	}

	private void serve()
	{
		try
		{
			while (true)
			{
				HttpListenerContext context = server.GetContext();
				string body;
				// The test thread replaces files between fetches, so reads and writes share the
				// lock.
				lock (files)
				{
					files.TryGetValue(context.Request.Url.AbsolutePath, out body);
				}
				context.Response.StatusCode = body == null ? 404 : 200;
				byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}
		catch (Exception)
		{
			// the listener was stopped
		}
	}

	public void Dispose()
	{
		server.Stop();
	}

	/// <summary>
	/// Fetches both files, running frames in real time until the platform switch is read.
	/// </summary>
	private RemoteJSONHelper fetch(string ads, string platform)
	{
		lock (files)
		{
			files.Clear();
			if (ads != null) files["/lostmaze.json"] = ads;
			if (platform != null) files["/huawei_lostmaze.json"] = platform;
		}
		RemoteJSONHelper remote = new GameObject("remote").AddComponent<RemoteJSONHelper>();
		// -2 marks not yet read, because 1, 0 and -1 are all outcomes the tests expect.
		remote.huaweiConfigs = -2;
		remote.getAllConf();
		Stopwatch watch = Stopwatch.StartNew();
		while (remote.huaweiConfigs == -2 && watch.ElapsedMilliseconds < 8000)
		{
			EngineStandIn.RunFrame(Frame);
			Thread.Sleep(5);
		}
		return remote;
	}

	[Fact]
	public void FetchesTheAdsConfigAndThenThePlatformSwitch()
	{
		RemoteJSONHelper remote = fetch("{\"VID_P\":1,\"PR\":30,\"DUOMENG\":2,\"STAR3_JUMP\":1,\"HOMEADS\":4}", "{\"huawei\":1}");
		Assert.Equal((1, 30, 2, 1, 4), (remote.adsConf.VID_P, remote.adsConf.PR, remote.adsConf.DUOMENG, remote.adsConf.STAR3_JUMP, remote.adsConf.HOMEADS));
		Assert.Equal(1, remote.huaweiConfigs);
	}

	[Fact]
	public void OptionalAndMissingKeysAndFailedRequests()
	{
		// HOMEADS is optional and reads 0; a platform file without huawei gives -1.
		RemoteJSONHelper remote = fetch("{\"VID_P\":1,\"PR\":30,\"DUOMENG\":2,\"STAR3_JUMP\":1}", "{\"other\":1}");
		Assert.Equal((30, 0), (remote.adsConf.PR, remote.adsConf.HOMEADS));
		Assert.Equal(-1, remote.huaweiConfigs);

		// Without PR adsConf stays null; a 404 on the platform file also gives -1, while a 404 on
		// the ads file does not stop the platform switch being read.
		remote = fetch("{\"VID_P\":1,\"DUOMENG\":2,\"STAR3_JUMP\":1}", null);
		Assert.Null(remote.adsConf);
		Assert.Equal(-1, remote.huaweiConfigs);

		remote = fetch(null, "{\"huawei\":0}");
		Assert.Null(remote.adsConf);
		Assert.Equal(0, remote.huaweiConfigs);
	}
}
