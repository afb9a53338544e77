// Stand-in for the hook events that MonoMod generates for the game: adding a manipulator patches
// the method's one body at once.
using MonoMod.Cil;

namespace IL.RoR2;

public static class HealthComponent
{
    public static readonly ILContext Context = new ILContext(235, 4);
    public static event ILContext.Manipulator TakeDamage { add => value(Context); remove { } }
}

public static class CharacterBody
{
    public static readonly ILContext Context = new ILContext(836, 45);
    public static event ILContext.Manipulator RecalculateStats { add => value(Context); remove { } }
}
