using VellaDor.StateKit;
using VellaDor.Utilities;
using VellaDor.Zombie.Battle.Debug;
using AssemblyCSharp;
using UnityEngine;
using VellaDor.Utils;

namespace VellaDor.Zombie.Battle
{
    /// <summary>
    /// Base for all projectiles. Pooled instances are re-armed through InitialToFly, and a state
    /// machine driven by OnUpdate runs them.
    /// </summary>
    public abstract class BaseProjectile : TimeScaleIndependentUpdate
    {
        public MovementType movementType;
        public ProjectileState projectileState = ProjectileState.Stop;

        /// <summary>
        /// This is the flight time passed in by the caller. Some subclasses replace timeAlive
        /// instead.
        /// </summary>
        public float time;              
        public float speed;
        public Vector3 spawnPosition;
        public Vector3 targetPosition;
        public float timeAlive = 2f;
        public bool IsExplosionWhenReachTheTarget = true;
        public double damage;
        public float criticalRate;
        public float areaDamageRange;
        public BaseWeaponEntity weapon;
        public BaseZombieEntity target;
        public SKStateMachine<BaseProjectile> stateMachine;
        public bool IsAlraadyInit;

        public ICollider col;
        public DrawCollider colliderDrawing;
        public GameObject explosionPrefab;

        public LifeTimeType lifeTimeType;
        public bool UsingCustomFlying;
        public bool IsAvailableSoundWhenReachedTarget;
        public bool IsAvailableSoundWhenFlying;

        public Transform battleRoot;
        public string flyingSFXName;
        public string impactSFXName;

        public bool explosionInGround;

        public abstract void Spawn();

        public abstract void Fly(float deltaTime);

        public abstract void ReachedTarget();

        /// <summary>
        /// The state machine starts in ProjectileInitState. The other states must be added here
        /// before any ChangeState call reaches them.
        /// </summary>
        public virtual void SetupFSM()
        {
            stateMachine = new SKStateMachine<BaseProjectile>(this, new ProjectileInitState());
            stateMachine.AddState(new ProjectileFlyingState());
            stateMachine.AddState(new ReachedTargetState());
            stateMachine.AddState(new ProjectileStationaryState());
        }

        /// <summary>
        /// Without a target, targetPosition keeps its previous value, so a subclass's Spawn must
        /// set it.
        /// </summary>
        public virtual void InitialToFly(BaseZombieEntity target, float time, float speed, Vector3 spawnPosition, double damage, float criticalRate, float areaDamageRange, BaseWeaponEntity weapon)
        {

            if (target != null)
            {
                // The aim point is lifted by the collider pivot height. The hard cast requires the
                // target's col to be a RectangleCollider.
                targetPosition = target.transform.position + Vector3.up * ((RectangleCollider)target.col).pivot.y;
                this.target = target;
            }

            this.time = time;
            this.spawnPosition = spawnPosition;
            this.weapon = weapon;
            
            projectileState = ProjectileState.Flying;
            this.damage = damage;
            this.areaDamageRange = areaDamageRange;
            this.criticalRate = criticalRate;

            // The one-time setup runs only on the first use of a pooled instance. The shared
            // battle root, state machine and circle collider (radius 1.4) are reused afterwards.
            if (!IsAlraadyInit)
            {
                battleRoot = GameObject.FindGameObjectWithTag("BattleRoot").transform;
                SetupFSM();
                col = new CircleCollider(1.4f);
                colliderDrawing = GetComponent<DrawCollider>();
                if (colliderDrawing != null)
                    colliderDrawing.col = col;

               
            }

            // Re-entering the init state restarts the projectile each time it is fired.
            stateMachine.ChangeState<ProjectileInitState>();
        }

        /// <summary>
        /// This overload fills the spawn point, damage, critical rate and area range from the
        /// weapon's current properties.
        /// </summary>
        public virtual void InitialToFly(BaseZombieEntity target, float time, float speed, BaseWeaponEntity weapon)
        {
            InitialToFly(target, time, speed, weapon.transform.position, weapon.Properties.Damage, weapon.Properties.CriticalRate, weapon.Properties.AreaDamageRange, weapon);
        }

        public virtual void CustomOnFlying()
        {
            return;
        }

        /// <summary>
        /// The state machine is null until the first InitialToFly, so updates before that do
        /// nothing.
        /// </summary>
        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);

            if (stateMachine != null)
                stateMachine.Update(deltaTime);

        }
    }
}
