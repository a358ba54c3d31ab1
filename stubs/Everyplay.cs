// Stand-in for the Everyplay screen-recording SDK: nothing is recorded or played; it keeps
// what the game asked for.
using System.Collections.Generic;

public static class Everyplay
{
    // Stand-in state, for tests.
    /// <summary>True once StartRecording was called.</summary>
    public static bool IsRecording;
    /// <summary>The metadata set with SetMetadata, by key.</summary>
    public static Dictionary<string, object> metadata = new Dictionary<string, object>();
    /// <summary>The last play/show asked for: "PlayLastRecording" or "ShowWithPath:" + path; null when none.</summary>
    public static string lastRequest;

    /// <summary>Stand-in only: forgets everything.</summary>
    public static void Reset()
    {
        IsRecording = false;
        metadata.Clear();
        lastRequest = null;
    }

    public static void StartRecording()
    {
        IsRecording = true;
    }

    public static void SetMetadata(string key, object value)
    {
        metadata[key] = value;
    }

    public static void PlayLastRecording()
    {
        lastRequest = "PlayLastRecording";
    }

    public static void ShowWithPath(string path)
    {
        lastRequest = "ShowWithPath:" + path;
    }
}
