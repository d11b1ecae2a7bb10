using System.Collections.Generic;
using VellaDor.Utils;
using UnityEngine;

namespace VellaDor.Zombie.Battle
{
    /// <summary>
    /// Sweeps across the screen from x = -17 toward x = 40 and repeatedly damages every zombie
    /// within 3.5 units of its x position.
    /// </summary>
    public class AcidRainMainProjectile : BaseProjectile
    {
        Vector3 direction = Vector3.zero;
        float delayToFly;
        IBattleController battleController;
        List<BaseZombieEntity> ListAffectedZombie;
        float delayToDealDamge;
        bool startPlayingSoundFX;

        public override void Spawn()
        {
            // delayToFly is reset here for pooled reuse. delayToDealDamge is not reset, so a
            // reused instance starts with its old remainder.
            delayToFly = 0;
            transform.position = new Vector3(-17, 20, -2);
            targetPosition = new Vector3(40, 20, -2);
            direction = (targetPosition - transform.position).normalized;
            battleController = ServiceLocator.Get<IBattleController>();
            ListAffectedZombie = new List<BaseZombieEntity>();

            ServiceLocator.Get<ISoundEngine>().PlaySFX("SFX_acid_rain_explosing", false);

            startPlayingSoundFX = false;
        }

        public override void Fly(float deltaTime)
        {
            delayToFly += deltaTime;

            // The rain holds for 0.8 s, then moves at 12 units/s.
            if (delayToFly >= 0.8f)
            {
                transform.position += direction * 12f * deltaTime;

                delayToDealDamge += deltaTime;


                // A damage tick fires after more than 0.15 s have built up, so a zombie in the
                // strip is hit about 6 times per second.
                if (delayToDealDamge > 0.15f)
                {
                    if(!startPlayingSoundFX){
                        ServiceLocator.Get<ISoundEngine>().PlaySFX("SFX_acid_rain_drop", false);
                        startPlayingSoundFX = true;
                    }

                    for (int i = 0; i < battleController.ZombieCollection.Count; i++)
                    {
                        // Only the x distance counts. The strip is 7 units wide, and y is ignored.
                        if (battleController.ZombieCollection[i].transform.position.x < transform.position.x + 3.5f)
                        {
                            if (battleController.ZombieCollection[i].transform.position.x > transform.position.x - 3.5f)
                            {
                                // The critical roll uses the weapon's current rate, not the
                                // criticalRate stored at fire time.
                                if (Random.value < weapon.Properties.CriticalRate)
                                {
                                    battleController.ZombieCollection[i].TakeDamage(weapon, damage * BattleConstant.CRITICAL_DAMAGE_FACTOR, true);
                                }
                                else
                                {
                                    battleController.ZombieCollection[i].TakeDamage(weapon, damage);
                                }
                          
                            }
                        }
                    }

                    delayToDealDamge = 0;
                }

            }
        }

        public override void ReachedTarget(){
            
        }
    }
}
