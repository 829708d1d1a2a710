/*
 * Binds each of six stat labels to the matching stat of one entity; calling BindEntity again
 * rebinds all six to the new entity.
 */
using UnityEngine;

namespace Gameplay
{
    public class StatsHUD : MonoBehaviour
    {
		public StatHUD damageHUD;
		public StatHUD resistanceHUD;
		public StatHUD speedHUD;
		public StatHUD healthRegenHUD;
		public StatHUD manaRegenHUD;
		public StatHUD goldHUD;

		public void BindEntity(Entity entity)
		{
			damageHUD.BindStat(entity.damage);
			resistanceHUD.BindStat(entity.resistance);
			speedHUD.BindStat(entity.speed);
			healthRegenHUD.BindStat(entity.healthRegen);
			manaRegenHUD.BindStat(entity.manaRegen);
			goldHUD.BindStat(entity.gold);
		}
    }
}
