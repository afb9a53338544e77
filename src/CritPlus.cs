/*
 * Hooks two game methods at startup by rewriting their IL. In damage handling, four instructions
 * at a fixed index become a call to ModifyCrit, which rescales a damage local in place. In stat
 * recalculation, 43 instructions become a call to ModifyStats, which adds crit chance from
 * item-count locals. Both patches depend on fixed instruction indices and local slot numbers
 * matching the target bodies.
 */
using RoR2;
using UnityEngine;
using BepInEx;
using MonoMod.Cil;
using Mono.Cecil.Cil;

namespace CritPlus
{
    [BepInPlugin("com.CritPlusModder.Crit+", "CritPlus", "1.0")]
    [BepInDependency("com.bepis.r2api", BepInDependency.DependencyFlags.HardDependency)]
    public class CritPlus : BaseUnityPlugin
    {
        public void Awake()
        {

            IL.RoR2.HealthComponent.TakeDamage += (il) =>
            {
                // After removing four instructions at index 231, the loads follow CritActionRef's
                // order, and local 3 is passed by address so ModifyCrit writes the result back.
                var cursor = new ILCursor(il).Goto(231);
                cursor.RemoveRange(4);
                cursor.Emit(OpCodes.Ldloc_1);
                cursor.Emit(OpCodes.Ldloc_2);
                cursor.Emit(OpCodes.Ldloca_S, cursor.Body.Variables[3]);
                cursor.EmitDelegate<CritActionRef>(ModifyCrit);
            };

            IL.RoR2.CharacterBody.RecalculateStats += (il) =>
            {
                var cursor = new ILCursor(il).Goto(793);
                // The loads below must match StatsActionRef's parameter order. The last one is an
                // address, so ModifyStats changes that local in place.
                cursor.RemoveRange(43);
                //Load argument onto eval stack
                cursor.Emit(OpCodes.Ldarg_0);
                // Locals 7, 8, 9, 10 and 16 are passed as the glasses, ring, claw, mask and band
                // counts, in that order.
                cursor.Emit(OpCodes.Ldloc_S, cursor.Body.Variables[7]);
                cursor.Emit(OpCodes.Ldloc_S, cursor.Body.Variables[8]);
                cursor.Emit(OpCodes.Ldloc_S, cursor.Body.Variables[9]);
                cursor.Emit(OpCodes.Ldloc_S, cursor.Body.Variables[10]);
                cursor.Emit(OpCodes.Ldloc_S, cursor.Body.Variables[16]);
                cursor.Emit(OpCodes.Ldloca_S, cursor.Body.Variables[44]);
                cursor.EmitDelegate<StatsActionRef>(ModifyStats);
            };
        }

        private delegate void CritActionRef(CharacterBody characterBody, CharacterMaster master, ref float damage);
        private delegate void StatsActionRef(CharacterBody characterBody,int glassesCount, int ringCount, int clawCount, int maskCount, int bandCount, ref float crit);



        private static void ModifyCrit(CharacterBody characterBody, CharacterMaster master, ref float damage)
        {
            // Crit is rounded to an int, and integer division gives the number of full 100s. For
            // example, 250 gives an amount of 2.
            var crit = (int)Mathf.Round(characterBody.crit);
            var amount = crit / 100;
            UnityEngine.Debug.Log("Crit Chance: " + crit);
            int glassesCount = characterBody.inventory.GetItemCount(ItemIndex.CritGlasses);
            // The multiplier is 2 plus 0.5 per glasses item, so one item gives 2.5, and AffixWhite
            // doubles it to 5.
            float multiplier = 2f + glassesCount * 0.50f;

            if (characterBody.HasBuff(BuffIndex.AffixWhite))
            {
                multiplier = multiplier * 2f;
            }

            if (crit <= 100)
            {
                damage = damage * multiplier;
                UnityEngine.Debug.Log("normal Crit");
            }

            else if (crit > 100)
            {


                damage = damage * Mathf.Pow(multiplier, amount);
                // With crit 250 and a multiplier of 2.5, damage is multiplied by 6.25, then
                // doubled on a 50% roll taken from the remainder 250 % 100.
                damage = damage * (Util.CheckRoll(characterBody.crit % 100f, master) ? 2 : 1);
                UnityEngine.Debug.Log("red Crit");
            }
        }

        private static void ModifyStats(CharacterBody characterBody, int glassesCount, int ringCount, int clawCount, int maskCount, int bandCount, ref float crit)
        {
            // Glasses add 10 each and the other items 5 each, so two glasses and one ring add 25.
            // AffixWhite adds 100, which moves crit into ModifyCrit's over-100 branch.
            crit = crit + glassesCount * 10f;
            crit = crit + ringCount * 5f;
            crit = crit + clawCount * 5f;
            crit = crit + maskCount * 5f;
            crit = crit + bandCount * 5f;
            if (characterBody.HasBuff(BuffIndex.AffixWhite))
            {
                crit += 100;
            }
        }
    }
    
}
