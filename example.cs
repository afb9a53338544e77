#:project src
// The host's part: BepInEx creates the plugin and calls Awake; then a survivor with the items and
// buffs named on the command line has its stats recalculated.
using RoR2;

new CritPlus.CritPlus().Awake();
var body = new CharacterBody();
foreach (var name in args)
{
    if (Enum.TryParse(name, out ItemIndex item)) body.inventory.itemStacks[(int)item]++;
    else body.buffs.Add(Enum.Parse<BuffIndex>(name));
}
body.RecalculateStats();
Console.WriteLine($"crit chance {body.crit}");
