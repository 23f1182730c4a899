using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene as the start does, with the ad settings served on this machine and
/// the output captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected const string Settings = "0,0,0,0,887000001,945000001,945000002,945000003,30,1,30";
    private readonly StringWriter output = new StringWriter();
    private readonly TextWriter console = Console.Out;

    /// <summary>
    /// The ad-settings server on this machine: it answers every request with answer and status.
    /// </summary>
    private static class SettingsServer
    {
        internal static string answer = Settings;
        internal static int status = 200;
        internal static readonly string url = Start();

        private static string Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context = server.GetContext();
                    byte[] body = Encoding.UTF8.GetBytes(answer);
                    context.Response.StatusCode = status;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return "http://127.0.0.1:" + port + "/config/ads.php";
        }
    }

    static GameTest()
    {
        Environment.SetEnvironmentVariable("ADS_CONFIG_URL", SettingsServer.url);
        // The settings are asked for at the first start only: that start is played here, so that
        // every test starts with its answer in and asks again as it needs.
        Host.Begin();
        for (int i = 0; i < 250 && !AdManager.isOpenAd; i++)
        {
            Thread.Sleep(20);
            PlayerLoop.RunFrame();
        }
    }

    protected GameTest()
    {
        SceneManager.LoadScene(() => { });
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        SettingsServer.answer = Settings;
        SettingsServer.status = 200;
        AdManager.isOpenAd = false;
        AdManager.splashId = AdManager.bannerId = AdManager.videoId = AdManager.fullVideoId = "";
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected string Output => output.ToString();
    protected static GameManager gm => Camera.main.GetComponent<GameManager>();
    protected static GameObject Lead => gm.AllSherePlayers[0];
    protected static int Balls => gm.AllSherePlayers.FindAll(b => b != null).Count;

    protected static void Begin(int seed = 1)
    {
        UnityEngine.Random.InitState(seed);
        Host.Begin();
        PlayerLoop.RunFrame();
    }

    protected static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    protected string Screen()
    {
        int start = output.GetStringBuilder().Length;
        Host.Run("screen");
        return output.ToString().Substring(start);
    }

    /// <summary>
    /// Serves answer as the ad settings and asks for them as AdManager does at the first start.
    /// </summary>
    protected void LoadAdSettings(string settings, int httpStatus = 200)
    {
        SettingsServer.answer = settings;
        SettingsServer.status = httpStatus;
        int start = output.GetStringBuilder().Length;
        AdManager.manager.ShowSplashBtAd();
        for (int i = 0; i < 250 && !output.ToString().Substring(start).Contains(httpStatus == 200 ? settings : httpStatus.ToString()); i++)
        {
            Thread.Sleep(20);
            PlayerLoop.RunFrame();
        }
    }

    /// <summary>
    /// The components T on the colliders within radius, or on their parents.
    /// </summary>
    protected static List<T> Near<T>(Vector3 at, float radius) where T : Component
    {
        var found = new List<T>();
        foreach (Collider collider in Physics.OverlapSphere(at, radius))
        {
            T component = collider.GetComponent<T>() ?? collider.transform.parent?.GetComponent<T>();
            if (component != null && !found.Contains(component))
            {
                found.Add(component);
            }
        }
        return found;
    }

    /// <summary>
    /// Runs frames with every obstacle switched off, so the balls ride the track unharmed.
    /// </summary>
    protected static void SafeFrames(int frames, Func<bool> until = null)
    {
        int obstacle = LayerMask.NameToLayer("Obstacle");
        for (int i = 0; i < frames && (until == null || !until()); i++)
        {
            foreach (Collider collider in Physics.OverlapSphere(Vector3.zero, 10000))
            {
                collider.enabled &= collider.gameObject.layer != obstacle;
            }
            PlayerLoop.RunFrame();
        }
    }

    /// <summary>
    /// Puts the next power-up ahead onto the lead ball and runs the frame that collects it.
    /// </summary>
    protected static PowerUpManager Collect()
    {
        PowerUpManager next = null;
        SafeFrames(1000, () =>
        {
            foreach (PowerUpManager powerUp in Near<PowerUpManager>(Lead.transform.position, 45))
            {
                if (powerUp.transform.position.z > Lead.transform.position.z && (next == null || powerUp.transform.position.z < next.transform.position.z))
                {
                    next = powerUp;
                }
            }
            return next != null;
        });
        next.transform.position = Lead.transform.position;
        SafeFrames(1);
        return next;
    }

    protected static GameObject Place(GameObject prefab, Vector3 at)
    {
        GameObject placed = UnityEngine.Object.Instantiate(prefab);
        placed.transform.position = at;
        return placed;
    }
}
