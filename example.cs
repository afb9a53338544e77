#:project src
// The host's part: BepInEx creates the plugin and calls Awake; then a survivor with the items and
// buffs named here lands a critical hit of 100.
using RoR2;

new CritPlus.CritPlus().Awake();
var body = new CharacterBody();
foreach (var name in args)
{
    if (Enum.TryParse(name, out ItemIndex item)) body.inventory.itemStacks[(int)item]++;
    else body.buffs.Add(Enum.Parse<BuffIndex>(name));
}
body.RecalculateStats();
var target = new HealthComponent { health = 100000 };
target.TakeDamage(body, 100, true);
Console.WriteLine($"crit chance {body.crit}, damage {100000 - target.health}");
