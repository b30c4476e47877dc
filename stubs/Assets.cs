// Stand-ins for the assets: Easy Save 2 (ES2.Save, to a text file), the standard image effects
// (BlurOptimized, NoiseAndScratches: settings only, nothing is drawn) and TextMesh Pro's namespace.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class ES2
{
    /// <summary>Writes tag=value into the file that the identifier names ("sav.e?tag=noads"), in data/
    /// beside the program.</summary>
    public static void Save<T>(T value, string identifier)
    {
        string[] parts = identifier.Split("?tag=");
        string path = Path.Combine(Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "data")).FullName, parts[0]);
        string[] kept = File.Exists(path) ? File.ReadAllLines(path).Where(l => !l.StartsWith(parts[1] + "=")).ToArray() : new string[0];
        File.WriteAllLines(path, kept.Append(parts[1] + "=" + value));
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour { }

    public class NoiseAndScratches : MonoBehaviour
    {
        public float grainIntensityMax, scratchIntensityMin, scratchIntensityMax;
    }
}

namespace TMPro
{
    // src/ names this namespace but uses none of its types; a namespace needs one type to exist.
    class Placeholder { }
}
