// Stand-in for the game's classes that CritPlus uses; the game can't be had here.
using System;
using System.Collections.Generic;

namespace RoR2;

// The crit items; all but CritGlasses have names of this stand-in's own.
public enum ItemIndex { CritGlasses, CritRing, CritClaw, CritMask, CritBand }
public enum BuffIndex { AffixWhite }

public class Inventory
{
    public int[] itemStacks = new int[5];
    public int GetItemCount(ItemIndex item) => itemStacks[(int)item];
}

public class CharacterMaster { }

public class CharacterBody
{
    public float crit;
    public Inventory inventory = new Inventory();
    public CharacterMaster master = new CharacterMaster();
    public List<BuffIndex> buffs = new List<BuffIndex>();
    public bool HasBuff(BuffIndex buff) => buffs.Contains(buff);

    // The game holds the crit items' stacks in locals 7, 8, 9, 10 and 16, the crit chance in 44.
    public void RecalculateStats()
    {
        var locals = new object[45];
        int[] slots = { 7, 8, 9, 10, 16 };
        for (int i = 0; i < 5; i++) locals[slots[i]] = inventory.GetItemCount((ItemIndex)i);
        locals[44] = 0f;
        IL.RoR2.CharacterBody.Context.Run(this, locals);
        crit = (float)locals[44];
    }
}

public static class Util
{
    static readonly Random random = new Random();
    public static bool CheckRoll(float percentChance, CharacterMaster master) => random.NextDouble() * 100 < percentChance;
}

public class HealthComponent
{
    public float health;

    // The game holds the attacker's body in local 1, its master in 2 and the damage in 3.
    public void TakeDamage(CharacterBody attacker, float damage, bool crit)
    {
        var locals = new object[] { null, attacker, attacker.master, damage };
        if (crit) IL.RoR2.HealthComponent.Context.Run(this, locals);
        health -= (float)locals[3];
    }
}
