// Stand-in for BepInEx, the loader that hosts CritPlus in the game.
namespace BepInEx;

public class BaseUnityPlugin { }

public class BepInPlugin : System.Attribute
{
    public BepInPlugin(string guid, string name, string version) { }
}

public class BepInDependency : System.Attribute
{
    public enum DependencyFlags { HardDependency }
    public BepInDependency(string guid, DependencyFlags flags) { }
}
