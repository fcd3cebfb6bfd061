using System.Diagnostics;

// Starts the host as its own process, as the player starts the game, so each game begins fresh (as Unity's
// domain reload would) and keeps its saved PlayerPrefs in its own file across restarts.
public class Game
{
    public readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid() + ".prefs");
    public readonly Dictionary<string, string> Env = new Dictionary<string, string>();

    // Writes saved values before a start, as an earlier session of the game would have left them.
    public void Save(params string[] lines)
    {
        File.AppendAllLines(PrefsPath, lines);
    }

    // Plays one session: starts the host on the scene, feeds it the commands and returns its log.
    public string PlayScene(string scene, params string[] commands)
    {
        var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "host.dll") + "\" " + scene)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        info.Environment["PLAYERPREFS_PATH"] = PrefsPath;
        info.Environment["UNITY_RANDOM_SEED"] = "1";
        info.Environment["LANG"] = "en_US.UTF-8";
        foreach (var e in Env)
            info.Environment[e.Key] = e.Value;
        using var host = Process.Start(info);
        var output = host.StandardOutput.ReadToEndAsync();
        var errors = host.StandardError.ReadToEndAsync();
        host.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
        host.StandardInput.Close();
        host.WaitForExit();
        return output.Result;
    }

    public string Play(params string[] commands)
    {
        return PlayScene("Main", commands);
    }

    // What each run of a command printed, up to the next command, in order.
    public static string[] Outputs(string log, string command)
    {
        return log.Split("\n> ").Where(s => s.StartsWith(command)).ToArray();
    }

    // What the last run of a command printed, up to the next command.
    public static string Output(string log, string command)
    {
        return Outputs(log, command).Last();
    }

    // The log after the last line that starts with the command: what that command showed.
    public static string After(string log, string command)
    {
        int i = log.LastIndexOf("> " + command);
        return i < 0 ? "" : log.Substring(i);
    }
}
