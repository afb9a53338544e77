// Stand-in for the parts of the Unity engine that CritPlus calls.
namespace UnityEngine;

public static class Mathf
{
    public static float Round(float f) => (float)System.Math.Round(f);
    public static float Pow(float f, float p) => (float)System.Math.Pow(f, p);
}

public static class Debug
{
    public static void Log(object message) => System.Console.WriteLine(message);
}
