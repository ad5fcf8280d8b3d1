using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program through the host, as Program does, with its saved plans and pictures in a
/// new temporary folder, and types commands into it.
/// </summary>
public class Session
{
    public readonly string folder = Path.Combine(Path.GetTempPath(), "drawtest-" + Guid.NewGuid().ToString("N"));
    readonly Host host;

    public Session(string scene = "loading", bool isIOS = false)
    {
        Directory.CreateDirectory(folder);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(folder, "data"));
        Environment.SetEnvironmentVariable("HOME", folder);
        Directory.CreateDirectory(Path.Combine(folder, "Pictures"));
        host = new Host(isIOS);
        host.Start(scene);
    }

    /// <summary>Runs the lines and returns what they showed; the program must log no error.</summary>
    public string Run(params string[] lines)
    {
        string output = string.Concat(lines.Select(host.Run));
        Assert.Empty(Engine.errors);
        return output;
    }

    public static T Get<T>() => Engine.FindAll<T>().First();

    /// <summary>The code list as "type:owning shape" per row, the loop's own rows left out.</summary>
    public static string Rows() => string.Join(" ", Get<listController>().transform.Cast<Transform>()
        .Where(t => !t.GetComponent<codeItemData>().codeItemType.StartsWith("repeat"))
        .Select(t => t.GetComponent<codeItemData>().codeItemType + ":" + ((dynamic)t.GetComponent<MonoBehaviour>()).getShapeRefNum()));
}
